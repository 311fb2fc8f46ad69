/*
 * Runs the game-setup page, drawn while UrbanMenu reports nav index 2: it picks the starting
 * point, graphics quality and three parking lots. The lot choice lives in the global
 * VirtualWorldGlobalVars.ParkingLots flags, where position i matches the i-th key of
 * availableLots. IntialList builds the three drop lists from those flags, and RefreshLists writes
 * a combo-box pick back into them. Each drop list keeps its current lot at index 0, so ReviewMenu
 * reads the three choices from element 0 of each list.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using System.Linq;

#pragma warning disable 0168
#pragma warning disable 0219


public class GameSetupMenu : MonoBehaviour {

	private int menuIndex = 2;
	private int currentIndex;
	private bool drawWindow;
	private UrbanMenu _main;

	private bool showLot1, showLot2, showLot3;
	public GUISkin skin;
	public GUIStyle schemLabel;
	public Rect schemRect;

	private GUIStyle titleStyle;
	private GUIStyle dropDownStyle;
	private GUIStyle redButtonStyle;
	private GUIStyle redDopStyle;
	private GUIStyle whiteLabel;
	private GUIStyle dropBox;
	private GUIStyle dropList;
	private GUIStyle checkBox;
	private GUIStyle lab2;
	private GUIStyle softRight;
	private GUIStyle whiteRight;


	/// <summary>
	/// Five lot labels in the same order as the ParkingLots flags; a true value marks a chosen lot,
	/// and other code compares these exact key objects.
	/// </summary>
	public Dictionary<GUIContent, bool> availableLots = new Dictionary<GUIContent, bool> () {
		{new GUIContent("PARKING LOT 1"), false},
		{new GUIContent("PARKING LOT 3"), false},
		{new GUIContent("PARKING LOT 4"), false},
		{new GUIContent("PARKING LOT 6"), false},
		{new GUIContent("PARKING LOT 9"), false}
	};

	/// <summary>
	/// Each list holds its own chosen lot at index 0, followed by every lot that none of the three
	/// boxes holds, so a box can only switch to a free lot.
	/// </summary>
	public List<GUIContent> dropList1 = new List<GUIContent> ();
	public List<GUIContent> dropList2 = new List<GUIContent> ();
	public List<GUIContent> dropList3 = new List<GUIContent> ();


	public float space1, space2;

	public Rect windowRect;

	// Left Side
	public Rect lefSideRect;

	// Right Side
	public Rect rightSideRect;

	// One
	private GUIContent active1;

	// Two
	private GUIContent active2;

	// Three
	private GUIContent active3;

	private int selectedOne, selectedTwo, selectedThree;
	/// <summary>
	/// These hold the indexes left after the last rebuild, which are always 0; a selected index
	/// that differs from its temp value means the user picked a new entry.
	/// </summary>
	private int tempOne, tempTwo, tempThree;

	private bool isRandom;
	private bool roadBlocking;
	private bool traffic;
	public Rect lotRect;

	static readonly string[] qualityNames = new [] { "LOW (FASTER)", "MEDIUM", "HIGH (SLOWER)" };

	bool showQualitySettings;

	bool isRefreshing;

	void Awake () {
		_main = transform.GetComponent<UrbanMenu>();

		titleStyle = skin.GetStyle("SoftBlack");
		softRight = skin.GetStyle("SoftBlack3");
		dropDownStyle = skin.GetStyle("DropDown");
		redButtonStyle = skin.GetStyle("Button");
		redDopStyle = skin.GetStyle("redDrop");
		whiteLabel = skin.GetStyle("White Label");
		lab2 = skin.GetStyle("White Label2");
		whiteRight = skin.GetStyle("White Label3");
		dropBox = skin.GetStyle("Box");
		dropList = skin.GetStyle("Box");
		checkBox = skin.GetStyle("CheckBox");
		titleStyle.alignment = TextAnchor.UpperCenter;
		whiteLabel.alignment = TextAnchor.UpperCenter;
		redButtonStyle.margin.left = 90;
		dropDownStyle.margin.left = 51;
		IntialList();
	}

	/// <summary>
	/// Rebuilds the drop lists from the global flags. Example: flags {true,false,true,true,false}
	/// give active1 = LOT 1, active2 = LOT 4 and active3 = LOT 6, and each list becomes its own lot
	/// followed by LOT 3 and LOT 9.
	/// </summary>
	void IntialList()
	{
		var availKeys = availableLots.Keys.ToList();

		foreach (var k in availKeys)
		{
			availableLots[k] = false;
		}
		dropList1.Clear();
		dropList2.Clear();
		dropList3.Clear();
		
		var cout = 0;
		foreach (var active in VirtualWorldGlobalVars.ParkingLots)
		{
			if (active)
			{
				// The flag at position cout marks the key at that same position in the
				// dictionary's enumeration order.
				availableLots[availableLots.ElementAt(cout).Key] = true;
			}
			cout++;
		}

		int acounter = 0;
		foreach(var a in availableLots)
		{
			if (a.Value)
			{
				if (acounter == 0) // One
				{
					active1 = a.Key;
				}
				else if (acounter == 1) // Two
				{
					active2 = a.Key;
				}
				else if (acounter == 2) // Three
				{
					active3 = a.Key;
				}
				acounter++;
			}
		}

		foreach(var a in availableLots)
		{
			if (a.Key != active1 && a.Key != active2 && a.Key != active3)
			{
				dropList1.Add(a.Key);
				dropList2.Add(a.Key);
				dropList3.Add(a.Key);
			}
		}

		// Inserting last puts the current lot at index 0, which is where the zeroed selection
		// indexes below point.
		dropList1.Insert(0, active1);
		dropList2.Insert(0, active2);
		dropList3.Insert(0, active3);

		selectedOne = tempOne = 0;
		selectedTwo = tempTwo = 0;
		selectedThree = tempThree = 0;
		isRandom = false;
	}

	/// <summary>
	/// Polls the shared nav index so that OnGUI draws this page only while its tab is selected.
	/// </summary>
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
    }

    void drawSelection ()
    {
	    GUILayout.BeginArea(schemRect);

		GUILayout.BeginHorizontal();
		GUILayout.FlexibleSpace();
		GUILayout.Label(GUIContent.none, schemLabel);
		GUILayout.FlexibleSpace();
		GUILayout.EndHorizontal();
		GUILayout.EndArea();
		GUI.enabled = true;


		GUILayout.BeginArea(windowRect);
		GUILayout.BeginHorizontal();

		GUILayout.BeginArea(lefSideRect);
		GUILayout.BeginVertical();

		{
			GUILayout.Label("CHOOSE A STARTING POINT", titleStyle);
		}
		{
			// Each toggle is on while its starting point is the current one, so the two work as a
			// radio pair.
			if(GUILayout.Toggle(LevelInfo.currentStartingPoint.name == "sp1", "STARTING POINT 1" , redButtonStyle ))
			{
				LevelInfo.currentStartingPoint = LevelInfo.current.startpoints.Lookup("sp1");
			}
		}
		{
			if(GUILayout.Toggle(LevelInfo.currentStartingPoint.name == "sp2", "STARTING POINT 2" , redButtonStyle ))
			{
				LevelInfo.currentStartingPoint = LevelInfo.current.startpoints.Lookup("sp2");
			}	
		}

		GUILayout.Space(space2);
		GUILayout.Label("GRAPHICS QUALITY: ", titleStyle);
		{
			
			// The toggle stores the open state, and the grid is drawn only while it is open;
			// graphicsQualityLevel indexes qualityNames, so it must stay between 0 and 2.
			if (GUILayout.Toggle(showQualitySettings, qualityNames[Options.graphicsQualityLevel], dropDownStyle))
			{
				showQualitySettings = true;
				Options.graphicsQualityLevel = GUILayout.SelectionGrid(Options.graphicsQualityLevel, qualityNames, 1, redButtonStyle);
			}
			else
			{
				showQualitySettings = false;
			}
		}

		GUILayout.EndVertical();
		GUILayout.EndArea();


		// Right side

		GUILayout.BeginArea(rightSideRect);
		GUILayout.BeginVertical();

		// In the practice level the randomize button and the lot boxes are drawn disabled.
		if (LevelInfo.current.name == "PRACTICE") {
			GUI.enabled = false;
		}

		{
			if(GUILayout.Button("RANDOMIZE" , redButtonStyle ))
			{
				isRandom = true;
				
				// The integer Range leaves out its upper bound, so each draw is 0–4. r2 then moves
				// one step away from r1 inside that range, and r3 moves one or two steps. Example:
				// r1=2, r2=2, r3=3 gives r2=1 because r2+1 equals r3; r3 is then left at 3, so
				// lots 2, 1 and 3 are chosen.
				var r1 = UnityEngine.Random.Range(0, 5);
				var r2 = UnityEngine.Random.Range(0, 5);
				var r3 = UnityEngine.Random.Range(0, 5);

				if (r2 == r1) {
					if(r2-1 < 0)
						r2++;
					else if (r2+1 > 4)
						r2--;
					else if ((r2+1) == r3)
						r2--;
					else
						r2++;
				}

				if (r3 == r1 || r3 == r2) {
					if (r3-2 < 0) {
						if (r3+1 == r1 || r3+1 == r2)
							r3 += 2;
						else
							r3++;
					}
					else if (r3+2 > 4) {
						if (r3-1 == r1 || r3-1 == r2)
							r3 -= 2;
						else
							r3--;
					}
					else if (r3+1 == r1 || r3+1 == r2)
						r3 += 2;
					else 
						r3++;
						

				}

				// The list is replaced with five cleared flags before the three picks are set, and
				// IntialList then rebuilds the drop lists from them.
				VirtualWorldGlobalVars.ParkingLots  = new List<bool>() {false, false, false, false, false};
				VirtualWorldGlobalVars.ParkingLots[r1] = true;
				VirtualWorldGlobalVars.ParkingLots[r2] = true;
				VirtualWorldGlobalVars.ParkingLots[r3] = true;

				IntialList();
			}
		}
		{
			GUILayout.Space(space2);
			GUILayout.Label("OR", whiteLabel);
			GUILayout.Space(space2);
		}
		{
			GUILayout.Label("CHOOSE PARKING LOT LOCATION", titleStyle);
		}

		// The combo boxes are disabled while a rebuild is in progress or in practice.
		if (isRefreshing || isRandom || LevelInfo.current.name == "PRACTICE") {
			GUI.enabled = false;
		}
		else
			GUI.enabled = true;

		// ComboBox returns the picked index; the entry at that index is shown as the box's
		// caption.
		selectedOne = GUILayout2.ComboBox(selectedOne, dropList1[selectedOne], dropList1.ToArray(), dropDownStyle, dropBox, redDopStyle);

		selectedTwo = (GUILayout2.ComboBox(selectedTwo, dropList2[selectedTwo], dropList2.ToArray(), dropDownStyle , dropBox, redDopStyle));

		selectedThree = (GUILayout2.ComboBox(selectedThree, dropList3[selectedThree], dropList3.ToArray(), dropDownStyle, dropBox, redDopStyle));

		// A pick in any box starts a rebuild of all three lists.
		if (!isRefreshing && !isRandom) {
			if (selectedOne != tempOne || selectedTwo != tempTwo || selectedThree != tempThree) {
				isRefreshing = true;
				RefreshLists();
			}
		}
		if (LevelInfo.current.name != "PRACTICE")
			GUI.enabled = true;
		
		GUILayout.Space(space2);

		GUILayout.EndVertical();
		GUILayout.EndArea();

		GUILayout.EndHorizontal();
		GUILayout.EndArea();
		
		GUI.enabled = true;
	}

	/// <summary>
	/// Moves each box's picked lot into the global flags and rebuilds the lists. Example: dropList1
	/// = [LOT 1, LOT 3, LOT 9] with index 1 picked makes active1 = LOT 3, and dropList1 becomes
	/// [LOT 3, LOT 1, LOT 9].
	/// </summary>
	void RefreshLists() {
		isRefreshing = true;
		for (int i = 0; i < VirtualWorldGlobalVars.ParkingLots.Count; i++)
		{
			VirtualWorldGlobalVars.ParkingLots[i] = false;
		}

		// The picks must be read before the lists are cleared, because the indexes point into the
		// old lists.
		active1 = dropList1[selectedOne];
		active2 = dropList2[selectedTwo];
		active3 = dropList3[selectedThree];


		dropList1.Clear();
		dropList2.Clear();
		dropList3.Clear();

		int cout = 0;
		
		var availKeys = availableLots.Keys.ToList();

		foreach (var k in availKeys)
		{
			if (k == active1 || k == active2 || k == active3)
			{
				// cout follows the key position, so the flag set here is the one at the same index
				// as the key.
				VirtualWorldGlobalVars.ParkingLots[cout] = true;
				availableLots[k] = true;
			}
			else
			{
				availableLots[k] = false;
			}
			cout++;
		}

		foreach(var a in availableLots)
		{
			if (a.Key != active1 && a.Key != active2 && a.Key != active3)
			{
				dropList1.Add(a.Key);
				dropList2.Add(a.Key);
				dropList3.Add(a.Key);
			}
		}

		dropList1.Insert(0, active1);
		dropList2.Insert(0, active2);
		dropList3.Insert(0, active3);

		selectedOne = tempOne = 0;
		selectedTwo = tempTwo = 0;
		selectedThree = tempThree = 0;

		// The busy flag stays set while a randomized choice is active.
		if (isRandom == false)
			isRefreshing = false;
	}
}
