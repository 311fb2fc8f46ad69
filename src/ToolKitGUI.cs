/*
 * Draws a draggable window with buttons that switch the measurement toolkit on and off, toggle
 * multiple-waypoint mode and clear waypoints. Button styles come from fixed customStyles indices
 * of the skin and follow the on/off state, the toolkit's mode and whether user tapes exist. With
 * the tool off, the mode and clear buttons are still drawn but their clicks are ignored.
 */
using UnityEngine;

public class ToolKitGUI : MonoBehaviour {

	public GUISkin MeasurementKitSkin;
	public Rect ToolKitWindowRect = new Rect(542.7f, 516.1f, 300, 50);

	public bool horizontal;
	public bool MeasureWindowDraggable = true;

	public Toolkit MeasurementKit;
	public bool MeasurementToolON;


	// Use this for initialization
	void Start () {
		MeasurementToolON = GlobalVarsMeasurementToolKit._IsON;
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	public bool MouseOver(){
		Vector2 mPos;
		mPos = Input.mousePosition;
		// Input.mousePosition counts Y from the bottom while GUI rects count it from the top, so Y
		// is flipped before the hit test.
		mPos.y = Screen.height - Input.mousePosition.y;
		return ToolKitWindowRect.Contains( mPos );
	}

	void OnGUI() {
		GUI.skin = MeasurementKitSkin;
		// GUI.Window returns the rect after any drag, and assigning it back keeps the window where
		// it was dropped.
		ToolKitWindowRect = GUI.Window ( 999, ToolKitWindowRect, MeasurementWindowLoop, "", MeasurementKitSkin.window );
	}

	void MeasurementWindowLoop(int id){
		// Draws nothing until a toolkit is assigned.
		if( MeasurementKit ) {	
			if( horizontal ) {
				GUILayout.BeginHorizontal();
			} else {
				GUILayout.BeginVertical();
			}

			//ON OFF
			if(GUILayout.Button(MeasurementToolON ? "OFF" : "ON", (MeasurementToolON? MeasurementKitSkin.customStyles[0]: MeasurementKitSkin.customStyles[1])) ) {
				MeasurementToolON = !MeasurementToolON;
				MeasurementKit.TurnONOFF(MeasurementToolON);
			}

			// Multi WP
			GUIStyle BtnMultiWP;
			if (MeasurementToolON) {
				if(MeasurementKit.GetMode() == Toolkit.WPMode.MULTIPLE)  {
					BtnMultiWP = MeasurementKitSkin.customStyles[4];
				}else{
					BtnMultiWP = MeasurementKitSkin.customStyles[5];
				}
			}else{
				BtnMultiWP = MeasurementKitSkin.customStyles[6];
			}
			// The button is evaluated first so that it is always drawn; its click only acts while
			// the tool is on.
			if(GUILayout.Button ("MULTIPLE WP", BtnMultiWP) && MeasurementToolON){			
				// MULTIPLE goes to NONE. From NONE, waypoints left over from SINGLE mode are
				// cleared first. From any other mode, waypoints are cleared before switching to
				// MULTIPLE.
				if(MeasurementKit.GetMode() == Toolkit.WPMode.MULTIPLE) {
					MeasurementKit.SetWPModeNone();
				}else if(MeasurementKit.GetMode() == Toolkit.WPMode.NONE) {
					if(MeasurementKit.GetPrevMode() == Toolkit.WPMode.SINGLE){
						MeasurementKit.ClearWayPoints();
					}
					MeasurementKit.SetMultipleWPMode();
				}else{								
					MeasurementKit.ClearWayPoints();
					MeasurementKit.SetMultipleWPMode();
				}	
			}

			// CLEAR
			GUIStyle BtnClear;
			if (MeasurementToolON) {
				if( MeasurementKit.getUSERTapeCount() > 0){
					BtnClear = MeasurementKitSkin.customStyles[3];
				}else{
					BtnClear = MeasurementKitSkin.customStyles[2];
				}
			}else{
				BtnClear = MeasurementKitSkin.customStyles[7];
			}
			if(GUILayout.Button ("Clear",BtnClear) && MeasurementToolON){
				MeasurementKit.ClearWayPoints();
			}
			
			if( horizontal ) {
				GUILayout.EndHorizontal();
			} else {
				GUILayout.EndVertical();
			}
			// With no argument, the whole window works as the drag handle.
			if( MeasureWindowDraggable ) GUI.DragWindow();
		}
		
	}



}
