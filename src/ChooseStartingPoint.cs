/*
 * Draws the current level's schematic image with one toggle button per start point, placed at that
 * point's feature location and styled red or blue by alliance. Clicking a toggle stores that start
 * point in LevelInfo.currentStartingPoint, which other screens read.
 */
using UnityEngine;





public class ChooseStartingPoint : MonoBehaviour

{

	public GUIStyle autonomousCheckboxStyle;

	public GUIStyle descriptionTextStyle;

	public GUIStyle labelTextStyle;

	public GUIStyle dropDownButtonStyle;

	public GUIStyle dropDownBoxStyle;

	public GUIStyle dropDownListStyle;

	public GUIStyle blueButton;

	public GUIStyle redButton;

	public Rect outerRect   = new Rect( 295, 60, 1000, 500 );

	public Rect innerRect   = new Rect( 180, 0 , 500, 310 );

	public Rect labelRect   = new Rect( 0  , 330, 485, 70  );



	void OnGUI ()

	{

		// While the achievements window is open, every control drawn here is inert.
		GUI.enabled = !MenuNavigation.bDrawAchievementWindow;

		GUI.BeginGroup(outerRect);

		GUI.BeginGroup(innerRect, LevelInfo.current.schematic.image.GetImage());

		// Feature locations are in image pixels and are scaled into a 310-unit square. For
		// example, a 620-pixel-wide image gives ax = 0.5, so a point at x = 200 is centred at 100.
		float ax = 310f / LevelInfo.current.schematic.image.GetImage().width;

		float ay = 310f / LevelInfo.current.schematic.image.GetImage().height;



		foreach (var startpoint in LevelInfo.current.startpoints)

		{

			var loc = LevelInfo.current.schematic.features.Lookup(startpoint.name).location;

			var style = startpoint.color == AllianceColor.Red ? redButton : blueButton;

			// The toggle shows as on when its name matches the stored start point. Half the
			// style's fixed size is subtracted so the button is centred on the location.
			bool pressed = GUI.Toggle(new Rect(loc.x * ax - style.fixedWidth / 2, loc.y * ay - style.fixedHeight / 2, style.fixedWidth, style.fixedHeight), LevelInfo.currentStartingPoint != null && LevelInfo.currentStartingPoint.name == startpoint.name, GUIContent.none, style);

			// Clicking an already-on toggle returns false, so nothing is assigned and the
			// selection stays as it was.
			if (pressed)

			{

				LevelInfo.currentStartingPoint = startpoint;

			}

		}

		GUI.EndGroup();



		GUI.Label(labelRect, "Click on a Start Point above to choose it.", descriptionTextStyle);



		GUI.EndGroup();

	}


}
