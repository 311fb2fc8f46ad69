using UnityEngine;

/// <summary>
/// Draws a toggle button per level (table); only runs while MenuNavigation has enabled this
/// component for the table page.
/// </summary>
public class ChooseGameMode : MonoBehaviour
{
	public GUIStyle levelButtonStyle;

	public GUIStyle descriptionTextStyle;

	public Rect outerRect   = new Rect( 295, 60, 1000, 500 );

	public Rect innerRect   = new Rect( 180, 0 , 500, 310 );

	public Rect labelRect   = new Rect( 0  , 330, 485, 70  );

	void OnGUI ()
	{
		// Input is blocked while the badge window is open so clicks there do not also pick a table.
		GUI.enabled = !MenuNavigation.bDrawAchievementWindow;

		GUI.BeginGroup(outerRect);

		GUILayout.BeginArea(innerRect);
		GUILayout.BeginVertical();

		foreach (var level in ProductInfo.current.levels)
		{
			// The toggles act as a radio group, as the robot page's do.
			if (GUILayout.Toggle(LevelInfo.current == level, level.name, levelButtonStyle))
			{
				LevelInfo.current = level;
			}
		}

		GUILayout.EndVertical();
		GUILayout.EndArea();

		if (LevelInfo.current != null)
		{
			GUI.Label(labelRect, LevelInfo.current.description, descriptionTextStyle);
		}

		GUI.EndGroup();
	}
}
