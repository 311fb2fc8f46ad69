/*
 * Immediate-mode play/pause, restart and menu buttons for a challenge, with tooltip images drawn
 * next to the cursor. In practice mode, restart and menu call the ChallengeManager directly.
 * Otherwise they broadcast UserEndedRun, and play is disabled once a run has started.
 */
using UnityEngine;

[RequireComponent(typeof(ChallengeManager))]
public class SmallMainGUI : MonoBehaviour {
	bool practiceMode = false;
	bool hasStartedRun = false;
	
	public Rect rect;
	public Rect homeRect;
	public bool horizontal;
	public GUIStyle btnPlayStyle;
	public GUIStyle btnPauseStyle;
	public GUIStyle btnRestartStyle;
	public GUIStyle btnMenuStyle;
	public Texture2D tooltipPlay;
	public Texture2D tooltipPause;
	public Texture2D tooltipRestart;
	public Texture2D tooltipMenu;

	ChallengeManager challengemanager;
	
	public float offSetX = 0;
	public float offSetY = 0;
		
	void Start() {
		// TrueForAll is true for an empty list, so no parking lots also means practice mode; the
		// practice table keeps the menu's lots, so its name counts too.
		if (VirtualWorldGlobalVars.ParkingLots.TrueForAll(x => !x) || LevelInfo.current.name == "PRACTICE")
			practiceMode= true;
		challengemanager = GetComponent<ChallengeManager>();
	}
	
	void OnGUI() {
		GUILayout.BeginArea(rect);
		if( horizontal ) GUILayout.BeginHorizontal();
		// Pause takes the place of play while the emulator runs; pausing broadcasts the end of the
		// run in both modes.
		if (RobotCControl.state == TEmulatorState.Running)
		{
		    if (GUILayout.Button(new GUIContent(string.Empty, "ttPause"), btnPauseStyle)) {
				RobotCControl.PauseProgram();
				Messenger.Instance.BroadCastMessageX("GamePlay", new MessagePacket(MessengerEventType.UserEndedRun, null));
		    }
		}
		else
		{
			if(hasStartedRun && !practiceMode)
			{
				GUI.enabled = false;	
			}else{
				GUI.enabled = true;	
			}
			// The robot check runs only after a click, and a click is ignored unless the current
			// robot's RobotControl is active, so hasStartedRun is set only when the program is
			// really started.
			if (GUILayout.Button(new GUIContent(string.Empty, "ttPlay"), btnPlayStyle) && challengemanager.currentRobot.GetComponent<RobotControl>().IsActive)
			{
				hasStartedRun = true;
				RobotCControl.StartProgram();
			}
		}
		// Re-enabled so that restart and menu stay clickable when play is greyed out.
		GUI.enabled = true;
		if (GUILayout.Button(new GUIContent(string.Empty, "ttRestart"), btnRestartStyle)) 
		{
			RobotCControl.PauseProgram();
			if(!practiceMode)
			{
				Messenger.Instance.BroadCastMessageX("GamePlay", new MessagePacket(MessengerEventType.UserEndedRun, null));
			}else
			{
				challengemanager.RestartChallenge();
			}			
		}
		if( horizontal ) GUILayout.EndHorizontal();
		GUILayout.EndArea();
		GUILayout.BeginArea(homeRect);
		if (GUILayout.Button(new GUIContent(string.Empty, "ttMenu"), btnMenuStyle))
		{
			if(!practiceMode)
			{
				Messenger.Instance.BroadCastMessageX("GamePlay", new MessagePacket(MessengerEventType.UserEndedRun, null));
			}else
			{
				challengemanager.ExitToMenu();
			}
		}
		GUILayout.EndArea();
		// GUI.tooltip holds the tooltip string of the control under the mouse, so the tt strings
		// given to the buttons choose the image and its offsets.
		Texture2D tooltipToShow = null;
		switch( GUI.tooltip ) {
		case "ttPlay":
			tooltipToShow = tooltipPlay;
			offSetX = -30;
			offSetY = -40;
			break;
		case "ttPause":
			tooltipToShow = tooltipPause;
			offSetX = -30;
			offSetY = -40;
			break;
		case "ttRestart":
			tooltipToShow = tooltipRestart;
			offSetX = -50;
			offSetY = -70;
			break;
		case "ttMenu":
			offSetX = 0;
			offSetY = 0;
			tooltipToShow = tooltipMenu;
			break;
		}
		if( tooltipToShow != null ) {
			float y;
			// tooltipToShow.height/2 uses integer division. Example: height 200, screen 600, mouse
			// y 550 gives 650 > 600, so y = 400 + offSetY and the image is pinned to the bottom
			// edge.
			if(Event.current.mousePosition.y + tooltipToShow.height/2 > Screen.height)
				y = Screen.height - tooltipToShow.height + offSetY;
			else
				y = Event.current.mousePosition.y- tooltipToShow.height/2+offSetY;
			float x;
			// Placed 50 pixels to the right of the cursor, or moved to its left when it would run
			// past the right edge.
			if(Event.current.mousePosition.x + 50 + tooltipToShow.width > Screen.width)
				x = Event.current.mousePosition.x-tooltipToShow.width -50 + offSetX;
			else
				x = Event.current.mousePosition.x +50+offSetX;
			GUI.Label( new Rect( x, y, tooltipToShow.width, tooltipToShow.height ),
			          tooltipToShow, string.Empty);
		}
	}
}
