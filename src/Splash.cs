/*
 * Shows the splash screen: banners, the product version and a button to the menu level. For online
 * sessions of type RENMEREN, it checks once per instance for a newer download and shows an update
 * button when one exists. An online session is also sent on to the menu automatically, but only
 * once per process.
 */
using System;




using UnityEngine;



public class Splash : MonoBehaviour

{

	public GUIStyle backgroundStyle;



	public GUIStyle startButtonStyle;

	public GUIStyle descriptionTextStyle;

	public GUIStyle versionTextStyle;

	public GUIStyle updateTextStyle;

	public GUIStyle updateButtonStyle;



	public Texture2D RVWBanner;



	public Rect gameNameBannerRect;

	public Texture2D gameNameBanner;



	public Texture2D splashImage;



	private bool bShowUpdateButton;



	private string downloadURL;

	private string updateVersion;

	



	private bool bVersionCheckAlreadyRun;



	void Awake() 

	{

		if(PlatformInfo.current.id == TPlatformType.NOT_SET) 

			PlatformInfo.current = PlatformInfo.Find( TPlatformType.iOS );



		bShowUpdateButton = false;

		bVersionCheckAlreadyRun = false;



		downloadURL = String.Empty;

		updateVersion = String.Empty;

	}



	/// <summary>
	/// Being static, this flag survives scene loads. After returning to the splash, it stays up
	/// until the start button is pressed.
	/// </summary>
	static bool bAutoKickedIntoMenuAlready = false;



	void Update()

	{

		if(PlatformInfo.current.id != TPlatformType.WebGL 

		   && PlatformInfo.current.id != TPlatformType.iOS) 

		{

			Debug.LogError("Wrong platform");

			Application.Quit();

		}

	}



	void OnGUI () 

	{

		// Version check runs once per splash instance, only for RENMEREN sessions that are online.
		if (Session.current is RENMEREN && !bVersionCheckAlreadyRun && Session.current.IsOnline())
		{
			// The flag is set before the asynchronous request, so later OnGUI calls don't send it
			// again.
			bVersionCheckAlreadyRun = true;
			((RENMEREN)Session.current).ListVersions((RENMEREN.Download[] downloads) =>
			{
				// The first download entry is the one offered. The button appears only when its
				// version compares greater than the running product version.
				updateVersion = downloads[0].version.ToString();
				if (downloads[0].version.CompareTo(ProductInfo.current.version) > 0)
				{
					((RENMEREN)Session.current).GetDownloadUrl(downloads[0], (string url) =>
					{
						downloadURL = url;
						// The flag is set inside the callback, so the button shows on the first
						// OnGUI pass after the URL arrives.
						bShowUpdateButton = true;
					});
				}
			});
		}

        GUILayout.BeginArea( new Rect(0, 0, 800, 600), backgroundStyle);

		if (bShowUpdateButton == true)

		{

			GUILayout.BeginArea( new Rect(10, 10, 300, 200));
			GUILayout.BeginVertical ();
			GUILayout.Label ("NEW VERSION: " + updateVersion + " AVAILABLE!", updateTextStyle);


			if(GUILayout.Button(new GUIContent("DOWNLOAD NOW", ""), updateButtonStyle))
			{
				// When no URL was obtained, it falls back to a fixed page.
				if (downloadURL == string.Empty)
				{
					downloadURL = "http://www.robotworlds.example/activities/robot-virtual-worlds";
				}
			    Application.OpenURL(downloadURL);
			}
			GUILayout.EndVertical ();
			GUILayout.EndArea();
		}



		GUI.Label(new Rect(10, 10, 600, 385), RVWBanner, GUIStyle.none);



		GUI.Label(new Rect(0, 0, 800, 600), splashImage, GUIStyle.none);



		GUI.Label(gameNameBannerRect, gameNameBanner);	



		GUILayout.Label("VERSION: " + ProductInfo.current.version, versionTextStyle);



		GUILayout.EndArea();



        // A press loads the menu right away. Otherwise, the first OnGUI pass of an online session
        // loads it without a press.
        if (GUI.Button(new Rect(300, 350, 200, 35), GUIContent.none, startButtonStyle))

        {

            Application.LoadLevel(ProductInfo.current.menuLevel);

        }

        else if(Session.current.IsOnline() && !bAutoKickedIntoMenuAlready)

        {

            bAutoKickedIntoMenuAlready = true;

            Application.LoadLevel(ProductInfo.current.menuLevel);

        }

	}

}
