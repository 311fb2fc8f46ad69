/*
 * Draws the robot page at nav index 1: a radio list of robots from RobotInfo.List sets
 * RobotInfo.current, and a stats line shows the selected robot's size. It also shows the 3D
 * preview object only while this tab is selected.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using System.Linq;

public class RobotMenu : MonoBehaviour {

	private int currentIndex;

	private int menuIndex = 1;

	public GUISkin skin;
	private GUIStyle button;
	private GUIStyle blackLine;
	private GUIStyle statsText;


	public Rect windowRect;
	public Rect robotButtonRect;
	public Rect blackLineRect;
	public Rect robotStatsRect;

	private UrbanMenu _main;
	public GameObject robotpreview;
	private bool drawWindow;

	private RobotStats robotStats;

	void Awake () {
		_main = transform.GetComponent<UrbanMenu>();
		button = skin.GetStyle("Button");
		blackLine = skin.GetStyle("BlackLine");
		statsText = skin.GetStyle("BlackText");
		robotStats = new RobotStats(RobotInfo.current);
	}

	void FixedUpdate ()
	{
		currentIndex = _main.GetNavIndex();
		if (currentIndex == menuIndex && drawWindow == false) {
			// The preview is switched only when the tab changes, not on every fixed step.
			robotpreview.SetActive(true);
			drawWindow = true;
		} else if (currentIndex != menuIndex && drawWindow == true) {
			robotpreview.SetActive(false);
			drawWindow = false;
		}
	}

	void OnGUI () 
	{
    	if (drawWindow == true) {
        	drawSelection();
    	}
    }

    void drawSelection ()
    {
    	GUILayout.BeginArea(windowRect);
		GUILayout.BeginArea(robotButtonRect);
    	foreach(var info in RobotInfo.List)
    	{
			// Each toggle is on while its robot is current, so clicking one selects it.
			if(GUILayout.Toggle(RobotInfo.current == info, info.name.ToUpper(), button)) {
				RobotInfo.current = info;
			}
    	}
    	GUILayout.EndArea();
    	GUILayout.EndArea();

    	GUILayout.BeginArea(blackLineRect, blackLine);
    	GUILayout.EndArea();

    	// The cached stats are rebuilt only when the selected robot's name differs from the cached
    	// one.
    	if(robotStats.info.name != RobotInfo.current.name){
    		robotStats = new RobotStats(RobotInfo.current);
    	}

    	GUILayout.BeginArea(robotStatsRect);

    	// Sizes are scaled by 100 for the cm labels, and the diameter is 200 times the average
    	// wheel radius; for example, size.z 0.45 shows 45 and a radius of 0.05 shows 10.0.
    	GUILayout.Label(
    		"LENGTH: " + (100*robotStats.bounds.size.z).ToString("F0") +  
    		" cm | " + 
    		"WIDTH: " + (100*robotStats.bounds.size.x).ToString("F0") + 
    		" cm  " +
    		"WHEELS: " + (200 * robotStats.wheels.Average(w => w.radius)).ToString("F1") +
    		" cm diameter",
    		statsText
    		);

    	GUILayout.EndArea();

	}
}
