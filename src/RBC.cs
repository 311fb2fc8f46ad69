/*
 * Reads the process's command-line arguments once to preselect the robot, the level and the start
 * point. It can also load the level scene straight away. A static flag stops later Awake calls,
 * such as after a scene reload, from applying the arguments again.
 */
using System;



using System.Collections.Generic;

using UnityEngine;



public class RBC : MonoBehaviour 

{



	//Make sure that the below data has not already been loaded

	public static bool bRBCAlreadyRun = false;



	// Use this for initialization

	void Awake() 

	{

		// The flag is set before parsing, so the arguments apply only once per process even when
		// this object is recreated.
		if (bRBCAlreadyRun == false)

		{

			bRBCAlreadyRun = true;

			parseRBCData();

		}



	}



	private void parseRBCData()

	{

		//Command Line settings to change the already existing settings.
		string startpointname = null;

		bool bStartAutoload = false;



 		string[] strArgs = Environment.GetCommandLineArgs();

		foreach (string arg in strArgs) 

		{

		    // Matching ignores case, and unknown arguments are ignored. When two arguments set the
		    // same value, the later one wins.
		    switch ( arg.ToLower() )

			{

				case "ev3":

					RobotInfo.current = RobotInfo.List.Lookup("EV3");

					break;



				case "ev3_traffic":

					RobotInfo.current = RobotInfo.List.Lookup("EV3 Trafficbot");

					break;



				case "rembot_touch":

					RobotInfo.current = RobotInfo.List.Lookup("REMBot (w. Touch)");

					break;



				case "urban_prac":

					LevelInfo.current = ProductInfo.current.levels.Lookup("PRACTICE");

					break;



				case "urban_theme":

					LevelInfo.current = ProductInfo.current.levels.Lookup("CITY");

					break;



				case "urban_chal":

					LevelInfo.current = ProductInfo.current.levels.Lookup("COMPETITION");

					break;



				case "sp1":

					startpointname = "sp1";

					break;



				case "sp2":

					startpointname = "sp2";

					break;



				case "autoloadgame":

					bStartAutoload = true;

					break;



		    }

		}



		// The start point is looked up after the loop, so it is resolved against the final level
		// no matter the argument order.
		if (startpointname != null)

		{

			LevelInfo.currentStartingPoint = LevelInfo.current.startpoints.Lookup(startpointname);

		}



		// Autoload also needs the current robot to have a name.
		if (bStartAutoload == true && RobotInfo.current.name != null)

		{

			LevelInfo.current.scene.Load();

		}


	}

}
