/*
 * Draws the four-tab navigation bar, the title image for the current tab and a log-out button.
 * navIndex (0–3) is the shared state: the other menus poll it through GetNavIndex to decide
 * whether to draw their page. Logging out replaces the session and loads scene 0.
 */
using UnityEngine;
using System.Collections.Generic;

public class UrbanMenu : MonoBehaviour {

	public GUISkin skin;

	private int navIndex = 0;

	private List<GUIStyle> topButtonStlyes = new List<GUIStyle>();
	private List<GUIStyle> bottomTitle = new List<GUIStyle>();

	public GUIStyle logOutStyle;

	public Rect logRect;
	public Rect topButtonRect;
	public Rect bottomTitleRect;

	/// <summary>
	/// One flag per tab; the first tab starts selected.
	/// </summary>
	private List<bool> toggleGourp = new List<bool>()
	 {true, false, false, false};

	public List<Texture2D> menuButtons = new List<Texture2D>();
	public List<Texture2D> menuButtonsRoll = new List<Texture2D>();
	public List<Texture2D> menuTitles = new List<Texture2D>();

	void Awake () {
		for (int i = 0; i < 4; i++) {
			topButtonStlyes.Add(new GUIStyle());
			bottomTitle.Add(new GUIStyle());
		}

		 topButtonStlyes.ForEach(x => {
			x = skin.GetStyle("MenuButtons");
		});

		bottomTitle.ForEach(x => {
			x = skin.GetStyle("MenuTitle");
		});

		// Each of the four buttons is 180 wide, which fills the 720-wide bar set below.
		for (int i = 0; i < 4; i++) {
			topButtonStlyes[i].normal.background = menuButtons[i];
			topButtonStlyes[i].hover.background = menuButtonsRoll[i];
			topButtonStlyes[i].onNormal.background = menuButtonsRoll[i];
			topButtonStlyes[i].fixedWidth = 180f;
			topButtonStlyes[i].fixedHeight = 28f;

			bottomTitle[i].normal.background = menuTitles[i];
			bottomTitle[i].fixedWidth = 412f;
			bottomTitle[i].fixedHeight = 40f;
		}

		// Centres the bar horizontally; for example, a screen width of 1280 gives x = (1280 - 720)
		// / 2 = 280.
		topButtonRect = new Rect((Screen.width - 720) /2, topButtonRect.y, 720, 28);
	}

	void OnGUI () 
	{
    	
		GUILayout.BeginHorizontal();
		GUILayout.FlexibleSpace();

		GUILayout.BeginArea(topButtonRect);
			GUILayout.BeginHorizontal();
			// The toggles are read in order, so if several read on in one frame the last one sets
			// navIndex; navIndex changes only when a toggle reads on.
			var temp = GUILayout.Toggle(toggleGourp[0], GUIContent.none, topButtonStlyes[0]);
			toggleGourp[0] = temp;
				
			if (temp == true) {
				navIndex = 0;
				toggleGourp[0] = true;
				toggleGourp[1] = false;
				toggleGourp[2] = false;
				toggleGourp[3] = false;
			}

			temp = GUILayout.Toggle(toggleGourp[1], GUIContent.none, topButtonStlyes[1]);

			toggleGourp[1] = temp;
			if (temp == true) {
				navIndex = 1;
				toggleGourp[0] = false;
				toggleGourp[1] = true;
				toggleGourp[2] = false;
				toggleGourp[3] = false;
			}

			temp = GUILayout.Toggle(toggleGourp[2], GUIContent.none, topButtonStlyes[2]);

			toggleGourp[2] = temp;
			if (temp == true) {
				navIndex = 2;
				toggleGourp[0] = false;
				toggleGourp[1] = false;
				toggleGourp[2] = true;
				toggleGourp[3] = false;
			}

			temp = GUILayout.Toggle(toggleGourp[3], GUIContent.none, topButtonStlyes[3]);

			toggleGourp[3] = temp;
			if (temp == true) {
				navIndex = 3;
				toggleGourp[0] = false;
				toggleGourp[1] = false;
				toggleGourp[2] = false;
				toggleGourp[3] = true;
			}
			GUILayout.EndHorizontal();
		GUILayout.EndArea();

		GUILayout.FlexibleSpace();
		GUILayout.EndHorizontal();
		
		GUILayout.BeginArea(bottomTitleRect);
		// navIndex picks the title style, so it must stay between 0 and 3.
		GUILayout.Label(GUIContent.none, bottomTitle[navIndex]);
		GUILayout.EndArea();

		GUILayout.BeginArea(logRect);
		// Logging out installs a NullSession before reloading the first scene.
		if (GUILayout.Button(GUIContent.none, logOutStyle)) {
			Session.current = new NullSession();
			Application.LoadLevel(0);
		}
		GUILayout.EndArea();
	}

	public int GetNavIndex()
	{
		return navIndex;
	}
}
