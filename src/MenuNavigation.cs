/*
 * Runs the pre-game menu as three pages (robot, table, start point), tracked by three bool flags.
 * Each page switch enables exactly one of the ChooseRobot, ChooseGameMode and ChooseStartingPoint
 * components on this object; the robot preview and its camera are enabled only on the robot page.
 * OnGUI draws the whole menu inside an 800x600 area, then overlays the achievements window and the
 * settings window when their flags are set. Awake must run first, because it caches the preview
 * objects that the page buttons toggle. The static bDrawAchievementWindow is also read by
 * ChooseStartingPoint.
 */
using System;


using System.Linq;


using System.Collections.Generic;

using UnityEngine;





public class MenuNavigation : MonoBehaviour 
{

	public GUIStyle backgroundStyle;



	public GUIStyle chooseRobotButton;

	public GUIStyle chooseRobotButtonActive;

	public Rect chooseRobotButtonRect;



	public GUIStyle chooseGameModeButton;

	public GUIStyle chooseGameModeButtonActive;

	public Rect chooseGameModeButtonRect;



	public GUIStyle chooseStartPointButton;

	public GUIStyle chooseStartPointButtonActive;

	public Rect chooseStartPointButtonRect;



	public GUIStyle startButton;

	public Rect chooseStartButtonRect;



	public GUIStyle backButton;

	public Rect backButtonRect;



	public GUIStyle settingsButton;

	public Rect settingsButtonRect;



	public GUIStyle badgeButton;

	public Rect badgeButtonRect;

	

	

	//ACHIEVEMENTS 

	public Rect achievementRect;

    public GUIStyle achievementBackgroundStyle;



	

	//SETTING

	public Rect SettingsWindowAreaRect;

	public GUIStyle settingsTitle;

	public GUIStyle lblStyle4Options;

	public GUIStyle checkboxStyle4Options;

	public GUIStyle BtnStyle4;

	public GUIStyle BtnStyle5;


	public GUIStyle closeButton;

	public GUIStyle settingRoll;

	

	public Rect  settingContentRect;

	

	public Rect closeButton2Rect;



	private bool showQualitySettings;

	private bool bDrawSettingsWindow;

	

	public Rect AchievementsWindowRect;

    public Rect AchievementsWindowAreaRect;

	public GUIStyle AchievementwindowStyle;

	

	public GUIStyle BadgeStyle;

	public GUIStyle DiamondStyle;



	public int linespace;



	/// <summary>
	/// Holds only passed achievements and is rebuilt each time the badge button is clicked.
	/// </summary>
	private List< Achievement > _AchievementsToShow = new List< Achievement >();



	public Rect closeButtonRect;





	public Rect PDFButtonRect;

    public GUIStyle PDFButtonStyle;



	public float lineSpaceForName = 10;



	//PDF GENERATION

	public GUIStyle fullNameTextStyle;

	private string fullName;



	

	private bool bRobotPageActive;

	private bool bGameModePageActive;

	private bool bStartPointPageActive;



	public GUIStyle topRightTitleStyle;

	private string topRightTitle = "";



	private string startingPointLabel = "";



	public GUIStyle whiteLabelTextStyle;

	

	public Texture2D RVWBanner;



	private GameObject RobotPreviewObject;

	private GameObject PreviewCameraObject;



    /// <summary>
    /// Options.graphicsQualityLevel indexes this array directly, so it has to stay in the range
    /// 0..2.
    /// </summary>
    static readonly string[] qualityNames = { "LOW (FASTER)", "MEDIUM", "HIGH (SLOWER)" };

	

    private void LoadAchievements()
    {
        _AchievementsToShow = (from ach in Session.current.GetAchievements()
            where ach.passed
            select ach).ToList();
    }


    public void drawAchievmentWindow()

	{


		// Turns input back on even if OnGUI disabled it for the open settings window. The setting
		// also carries over to every control drawn after this one in the same pass.
		GUI.enabled = true;



		GUILayout.BeginArea(AchievementsWindowAreaRect, AchievementwindowStyle);


		fullName = Session.current.GetUserFullName();

		// A user with an empty full name is shown as a guest.
		if (fullName == String.Empty)

		{

			fullName = "Guest";

		}

		GUILayout.Label(fullName + "'s Badges: ", fullNameTextStyle);

		// Generates the PDF file



		if (GUI.Button(PDFButtonRect, "Create PDF", PDFButtonStyle))

		{

			GetComponent<PDFGeneration>().GeneratePDF();

		}



		GUILayout.Space(lineSpaceForName);


		GUILayout.BeginVertical();

		GUILayout.Space(10);	
		
		GUILayout.BeginHorizontal();

		// c counts badge rows started so far, and a new row begins whenever i == 5 * c. With 7
		// badges, rows start at i = 0 and i = 5, giving rows of 5 and 2.
		int c = 0;



		for (int i = 0; i < _AchievementsToShow.Count; i++)

		{ 

			if (i == 5 * c)

			{

				// On the first badge this closes the horizontal group opened before the loop, so
				// that group stays empty.
				GUILayout.EndHorizontal();

				if (i != 0)

				{

					// Vertical spacing goes only between rows, never above the first one.
					GUILayout.Space(linespace);

				}

				GUILayout.BeginHorizontal();

			}



			// Each badge gets its own copy of BadgeStyle, so setting its icon as the background
			// does not change the shared style.
			var scopedBadgeStyle = new GUIStyle( BadgeStyle );

			scopedBadgeStyle.normal.background = _AchievementsToShow[i].icon.GetImage();

			var name = _AchievementsToShow[i].name.Trim();

			GUILayout.Label(name, scopedBadgeStyle);


			// A diamond separator is drawn between neighbouring badges but not after the last
			// badge of a row. At i = 4 with c = 1, i + 1 equals 5 * c, so no diamond is drawn.
			if (i + 1 < _AchievementsToShow.Count &&  (i + 1) != 5 * c)


			{

				GUILayout.Label("", DiamondStyle);
			}




			// c advances only on the badge that starts a row, which moves the next break five
			// badges later.
			if (i == 5 * c)

			{

				c++;

			}

		}



		GUILayout.EndHorizontal();

		GUILayout.EndVertical();



		GUILayout.EndArea();



	} 	







	// Use this for initialization

	void Awake ()

	{
		Application.targetFrameRate = 60;


		// An unset platform defaults to iOS. Update quits on any platform other than WebGL or iOS.
		if(PlatformInfo.current.id == TPlatformType.NOT_SET) 

      		PlatformInfo.current = PlatformInfo.Find( TPlatformType.iOS );


		bRobotPageActive = true;



		// Startup matches bRobotPageActive: only the robot chooser, preview and preview camera are
		// active.
		gameObject.GetComponent<ChooseRobot>().enabled = true;

		gameObject.GetComponent<ChooseStartingPoint>().enabled = false;

		gameObject.GetComponent<ChooseGameMode>().enabled = false;

		// GameObject.Find returns null when no object has this name, and the following
		// GetComponent call would then fail, so the scene needs both named objects.
		RobotPreviewObject = GameObject.Find("Robot Preview");

		RobotPreviewObject.GetComponent<RobotPreview>().enabled = true;

		PreviewCameraObject = GameObject.Find("Preview Camera");

		PreviewCameraObject.GetComponent<Camera>().enabled = true;



		showQualitySettings = false;



	}



	void Update()

	{

		// This check runs every frame, not only at startup.
		if(PlatformInfo.current.id != TPlatformType.WebGL 

		   && PlatformInfo.current.id != TPlatformType.iOS) 

		{

			Debug.LogError("Wrong platform");

			Application.Quit();

		}

	}



	public void drawSettingsWindow()

	{
		GUI.enabled = true;

		GUILayout.BeginArea(SettingsWindowAreaRect, AchievementwindowStyle);


		GUILayout.BeginVertical();

		GUILayout.Label("SETTINGS:", settingsTitle);







		// This area is nested inside the settings area, so settingContentRect is relative to
		// SettingsWindowAreaRect.
		GUILayout.BeginArea(settingContentRect);



		GUILayout.BeginHorizontal();

			GUILayout.Label("GRAPHICS QUALITY: ", lblStyle4Options);

			GUILayout.BeginVertical();

				// The assignment keeps the toggle's state. While the toggle is on, the grid writes
				// the chosen level straight into Options.graphicsQualityLevel, and the list stays
				// open until the toggle is clicked again.
				if (showQualitySettings = GUILayout.Toggle(showQualitySettings, qualityNames[Options.graphicsQualityLevel], BtnStyle4))

					Options.graphicsQualityLevel = GUILayout.SelectionGrid(Options.graphicsQualityLevel, qualityNames, 1, BtnStyle5);

			GUILayout.EndVertical();

			GUILayout.FlexibleSpace();

		GUILayout.EndHorizontal();
					



		

		GUILayout.EndVertical();



		GUILayout.EndArea();






		GUILayout.EndArea();

		





		// The close button clears the flag; OnGUI then stops drawing this window from the next
		// pass on.
		GUILayout.BeginArea(closeButton2Rect);

		if (GUILayout.Button(new GUIContent("", ""), closeButton))

		{

			bDrawSettingsWindow = false;

		}


		GUILayout.EndArea();



		// A second button is drawn over the settings button's rect. Because it comes after
		// GUI.enabled was set true, it stays clickable and also closes the window.
		GUILayout.BeginArea(settingsButtonRect);

		if(GUILayout.Button(GUIContent.none, settingRoll))

		{

			bDrawSettingsWindow = false;

		}


		GUILayout.EndArea();



	}





	void OnGUI()
	{


		// While settings are open, the main menu controls are drawn disabled; drawSettingsWindow
		// re-enables input for its own controls.
		if (bDrawSettingsWindow == true)
		{
			GUI.enabled = false;
		}
		
		else
		{
			GUI.enabled = true;
		}

		
		// This background area stays open until after the achievements window, so that window is
		// laid out inside it.
		GUILayout.BeginArea(new Rect(0, 0, 800, 600), backgroundStyle);





		GUI.Label(new Rect(10, 10, 296, 291), RVWBanner, GUIStyle.none);

		

		

		// The first active page flag decides the title; if none is set, the title is empty.
		if (bRobotPageActive == true)

		{

			topRightTitle = "CHOOSE ROBOT";

		}



		else if (bGameModePageActive == true)

		{

			topRightTitle = "CHOOSE TABLE";

		}



		else if (bStartPointPageActive == true)

		{

			topRightTitle = "CHOOSE START POINT";

		}



		else

		{

			topRightTitle = "";

		}



		GUI.Label(new Rect(485, 5, 300, 200), topRightTitle, topRightTitleStyle);



		

		GUILayout.BeginArea(chooseRobotButtonRect);

		// If the robot page is already active, the && skips the clickable button and the else
		// branch draws the active style. A click switches the flags and the enabled components
		// together, so they stay in step.
		if (bRobotPageActive == false && GUILayout.Button(GUIContent.none, chooseRobotButton))

		{

			bRobotPageActive = true;

			bGameModePageActive = false;

			bStartPointPageActive = false;



			gameObject.GetComponent<ChooseRobot>().enabled = true;

			gameObject.GetComponent<ChooseStartingPoint>().enabled = false;

			gameObject.GetComponent<ChooseGameMode>().enabled = false;

			RobotPreviewObject.GetComponent<RobotPreview>().enabled = true;

			PreviewCameraObject.GetComponent<Camera>().enabled = true;



		}

				

		else

		{

			GUILayout.Button(GUIContent.none, chooseRobotButtonActive);

		}



		// The current robot's name is drawn over the button area.
		GUI.Label(new Rect(0, 0, 197, 44), RobotInfo.current.name.ToUpper(), whiteLabelTextStyle);


		GUILayout.EndArea();





		GUILayout.BeginArea(chooseGameModeButtonRect);


		if (bGameModePageActive == false && GUILayout.Button(new GUIContent("", ""), chooseGameModeButton))

		{

			bRobotPageActive = false;

			bGameModePageActive = true;

			bStartPointPageActive = false;



			gameObject.GetComponent<ChooseRobot>().enabled = false;

			gameObject.GetComponent<ChooseStartingPoint>().enabled = false;

			gameObject.GetComponent<ChooseGameMode>().enabled = true;

			RobotPreviewObject.GetComponent<RobotPreview>().enabled = false;

			PreviewCameraObject.GetComponent<Camera>().enabled = false;


		}

				

		else

		{

			GUILayout.Button(new GUIContent("", ""), chooseGameModeButtonActive);

		}



		GUI.Label(new Rect(0, 0, 197, 44), LevelInfo.current.name, whiteLabelTextStyle);


		GUILayout.EndArea();





		// Until a start point is chosen, the button shows a fixed placeholder label.
		if (LevelInfo.currentStartingPoint == null)

		{

			startingPointLabel = "O ZONE";

		}



		else

		{

			startingPointLabel = LevelInfo.currentStartingPoint.desc;

		}



		GUILayout.BeginArea(chooseStartPointButtonRect);


		if (bStartPointPageActive == false && GUILayout.Button(new GUIContent("", ""), chooseStartPointButton))

		{

			bRobotPageActive = false;

			bGameModePageActive = false;

			bStartPointPageActive = true;



			gameObject.GetComponent<ChooseRobot>().enabled = false;

			gameObject.GetComponent<ChooseStartingPoint>().enabled = true;

			gameObject.GetComponent<ChooseGameMode>().enabled = false;

			RobotPreviewObject.GetComponent<RobotPreview>().enabled = false;

			PreviewCameraObject.GetComponent<Camera>().enabled = false;



		}

				

		else

		{

			GUILayout.Button(new GUIContent("", ""), chooseStartPointButtonActive);

		}



		GUI.Label(new Rect(0, 0, 197, 44), startingPointLabel, whiteLabelTextStyle);


		GUILayout.EndArea();




		GUILayout.BeginArea(chooseStartButtonRect);

		if(GUILayout.Button(new GUIContent("", ""), startButton))

		{

			// Loads the current level's scene. The robot, level and start point are carried over
			// in static state.
			LevelInfo.current.scene.Load();

		}


		GUILayout.EndArea();





		GUILayout.BeginArea(backButtonRect);

		if(GUILayout.Button(new GUIContent("", ""), backButton))

		{

			// Loads the scene at build index 0.
			Application.LoadLevel(0);

		}


		GUILayout.EndArea();





		GUILayout.BeginArea(badgeButtonRect);

		if (GUILayout.Button(new GUIContent("", ""), badgeButton))

		{

            // The list is reloaded on every click, including the click that closes the window.
            LoadAchievements();

            // This flag is static, so ChooseStartingPoint can read it and disable its buttons
            // while the window is open.
            bDrawAchievementWindow = !bDrawAchievementWindow;

		}

		GUILayout.EndArea();



        if (bDrawAchievementWindow == true)

		{

			drawAchievmentWindow();

		}



		GUILayout.EndArea();



		// The settings button is drawn outside the background area, after it has been closed.
		GUILayout.BeginArea(settingsButtonRect);

		if(GUILayout.Button(GUIContent.none, settingsButton))

		{

			bDrawSettingsWindow = true;

		}


		GUILayout.EndArea();





		// The settings window is drawn last, so it appears above everything else.
		if (bDrawSettingsWindow == true)

		{

			drawSettingsWindow();

		}



	}



	/// <summary>
	/// As a static field it is shared with ChooseStartingPoint and keeps its value across scene
	/// loads.
	/// </summary>
	public static bool bDrawAchievementWindow = false;
}
