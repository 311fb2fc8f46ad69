using UnityEngine;

/// <summary>
/// Draws a toggle button per robot; only runs while MenuNavigation has enabled this component for
/// the robot page.
/// </summary>
public class ChooseRobot : MonoBehaviour
{
	public GUIStyle robotButtonStyle;

	public GUIStyle descriptionTextStyle;

	public Rect outerRect   = new Rect( 295, 60, 1000, 500 );

	public Rect innerRect   = new Rect( 180, 0 , 500, 310 );

	public Rect labelRect   = new Rect( 0  , 330, 485, 70  );

	void OnGUI ()
	{
		// Input is blocked while the badge window is open so clicks there do not also pick a robot.
		GUI.enabled = !MenuNavigation.bDrawAchievementWindow;

		GUI.BeginGroup(outerRect);

		GUILayout.BeginArea(innerRect);
		GUILayout.BeginVertical();

		// The toggles act as a radio group: the current robot's is drawn on, and clicking another
		// makes that robot current.
		foreach (var info in RobotInfo.List)
		{
			if (GUILayout.Toggle(RobotInfo.current == info, info.name.ToUpper(), robotButtonStyle))
			{
				RobotInfo.current = info;
			}
		}

		GUILayout.EndVertical();
		GUILayout.EndArea();

		string chosen = RobotInfo.current != null ? RobotInfo.current.name.ToUpper() : "NONE";
		GUI.Label(labelRect, "Click on a robot above to choose it. CURRENT ROBOT: " + chosen, descriptionTextStyle);

		GUI.EndGroup();
	}
}
