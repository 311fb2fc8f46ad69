/*
 * Creates the measurement toolkit object if none is found, or reuses the existing one, then gives
 * it this scene's goal list, the global on/off flag and the terrain layer index. When a toolkit
 * already existed at start, a flag defers a robot lookup for the starting waypoint to a later
 * frame in which the toolkit is found.
 */
using UnityEngine;

public class MeasurementToolKitControl : MonoBehaviour {

	public GameObject ToolkitPref;
	public int RVWOTerrainLayerIndex = 8;

	bool shallIAttachRobotToWayPoint= false;


	public System.Collections.Generic.List<GameObject> GoalsToTrack = new System.Collections.Generic.List<GameObject>();

	// Use this for initialization
	void Start () {
		GameObject obj;
		// Finds the toolkit by the name Unity gives an instantiated clone, so an existing instance
		// is reused instead of duplicated.
		obj = GameObject.Find("MeasurementToolkit(Clone)");
		if( !obj ) {
			obj = Instantiate(ToolkitPref) as GameObject;
		}else{
			//there is already an active instance of toolkit
			shallIAttachRobotToWayPoint = true;
		}
		
		obj.GetComponent<Toolkit>().GoalsToTrack = GoalsToTrack;
		obj.GetComponent<Toolkit>().TurnONOFF( GlobalVarsMeasurementToolKit._IsON );
		obj.GetComponent<Toolkit>().RVWOTerrainLayerIndex = RVWOTerrainLayerIndex;
	}
	
	// Update is called once per frame
	void Update () {
		if( shallIAttachRobotToWayPoint && GameObject.Find("MeasurementToolkit(Clone)") ) {
			// Cleared before the call, so the robot lookup runs only once per reuse.
			shallIAttachRobotToWayPoint = false;
			GameObject.Find("MeasurementToolkit(Clone)").GetComponent<Toolkit>().FindRobotForStartingWayPoint();

		}
	}
}
