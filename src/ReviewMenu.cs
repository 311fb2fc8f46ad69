/*
 * Draws the review page at nav index 3, showing the starting point and the three lots held at
 * index 0 of GameSetupMenu's drop lists. Its start button is drawn on every page: when pressed, it
 * records the chosen lots and loads the level's scene.
 */
using System;
using UnityEngine;

public class ReviewMenu : MonoBehaviour {

	private int menuIndex = 3;
	private int currentIndex;
	private bool drawWindow;
	private UrbanMenu _main;

	public GUISkin skin;
	private GUIStyle blackText;
	private GUIStyle whiteText;

	public GUIStyle redStar;
	public GUIStyle blueStar;

	private string[] lots = new string[]{"Lot 1", "Lot 3", "Lot 4", "Lot 6", "Lot 9"};

	public float space = 20f;
	public GUIStyle labeledSchem;

	public GUIStyle startButton;

	public Rect schemRect;
	public Rect infoRect;
	public Rect startRect;

	private string l1;
	private string l2;
	private string l3;

	private GameSetupMenu gm;

	void Awake () {
		gm = GetComponent<GameSetupMenu>();
		_main = transform.GetComponent<UrbanMenu>();
		blackText = skin.GetStyle("SoftBlack2");
		whiteText = skin.GetStyle("White Label2");
		whiteText.alignment = TextAnchor.MiddleCenter;
		whiteText.fixedHeight = 32;

	}

	void FixedUpdate ()
	{
		currentIndex = _main.GetNavIndex();
		if (currentIndex == menuIndex && drawWindow == false) {
			drawWindow = true;
		} else if (currentIndex != menuIndex && drawWindow == true) {
			drawWindow = false;
		}
	}

	void OnGUI () 
	{

		if (drawWindow == true) {
	        drawSelection();
	    }

	    // This is outside the drawWindow check, so the start button appears whichever tab is
	    // selected.
	    GUILayout.BeginArea(startRect);
	    if (GUILayout.Button(GUIContent.none, startButton))
	    {
	    	// Stores the position of each chosen lot among the availableLots keys; for example,
	    	// LOT 4 is stored as 2.
	    	VirtualWorldGlobalVars.finalLots[0] = gm.availableLots.Keys.IndexOf(gm.dropList1[0]);
			VirtualWorldGlobalVars.finalLots[1] = gm.availableLots.Keys.IndexOf(gm.dropList2[0]);
			VirtualWorldGlobalVars.finalLots[2] = gm.availableLots.Keys.IndexOf(gm.dropList3[0]);
			

	        LevelInfo.current.scene.Load();
	    }
	    GUILayout.EndArea();

    }

    void drawSelection ()
    {
    	GUILayout.BeginArea(schemRect);

		GUILayout.BeginHorizontal();
		GUILayout.FlexibleSpace();
		GUILayout.Label(GUIContent.none, labeledSchem);
		GUILayout.FlexibleSpace();
		GUILayout.EndHorizontal();
		GUILayout.EndArea();


		GUILayout.BeginArea(infoRect);
			GUILayout.BeginVertical();

				GUILayout.BeginHorizontal();
					GUILayout.Label("CURRENT STARTING POINT:", whiteText);
					// A red star marks sp1, and any other starting point gets a blue star.
					if (LevelInfo.currentStartingPoint.name == "sp1") {
						GUILayout.Label(GUIContent.none, redStar);
					}			
					else {
						GUILayout.Label(GUIContent.none, blueStar);
					}
				GUILayout.EndHorizontal();

				GUILayout.Space(space);
				GUILayout.Label("PARKING ZONES SELECTED:", whiteText);
				GUILayout.Space(space/2);

				// The practice level has no parking zones, so it shows N/A instead of the lot
				// names.
				if (LevelInfo.current.name == "PRACTICE") {
					GUILayout.Label("N/A", blackText);
				}
				else {
				GUILayout.Label(gm.dropList1[0], blackText);
				GUILayout.Space(space/2);
				GUILayout.Label(gm.dropList2[0], blackText);
				GUILayout.Space(space/2);
				GUILayout.Label(gm.dropList3[0], blackText);
				}
			GUILayout.EndVertical();
		GUILayout.EndArea();

	}
}
