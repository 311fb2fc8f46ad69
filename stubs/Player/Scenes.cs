// The Player's scenes, standing in for the engine's scene files: 0 the splash, 1 the menu, 2 the table that all three
// levels load, with the objects, names and inspector values the game's code looks up. Textures are blank placeholders.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine;

namespace RobotCityPlayer
{
	public static class Scenes
	{
		public static void Register()
		{
			Host.RegisterLevel(0, Splash);
			Host.RegisterLevel(1, Menu);
			Host.RegisterLevel(2, Table);
		}

		static GameObject Make(string name, Transform parent = null, float x = 0, float z = 0)
		{
			var go = new GameObject(name);
			if (parent != null) go.transform.SetParent(parent);
			go.transform.position = new Vector3(x, 0, z);
			return go;
		}

		/// <summary>
		/// Adds a component with its inspector values: every unset GUIStyle is a blank style named after its field,
		/// every unset texture a blank placeholder and every unset skin the scene's skin.
		/// </summary>
		static T Add<T>(GameObject go, GUISkin skin) where T : Component
		{
			var c = go.AddComponent<T>();
			foreach (var f in typeof(T).GetFields(BindingFlags.Instance | BindingFlags.Public))
			{
				if (f.GetValue(c) != null) continue;
				if (f.FieldType == typeof(GUIStyle)) f.SetValue(c, new GUIStyle { name = f.Name });
				else if (f.FieldType == typeof(Texture2D)) f.SetValue(c, new Texture2D(64, 32));
				else if (f.FieldType == typeof(GUISkin)) f.SetValue(c, skin);
			}
			return c;
		}

		static Texture2D[] Blanks(int n) { return Enumerable.Range(0, n).Select(i => new Texture2D(180, 28)).ToArray(); }

		static void Splash()
		{
			Add<Splash>(Make("Splash"), new GUISkin());
		}

		static void Menu()
		{
			var skin = new GUISkin();
			var menu = Make("Menu");
			var urban = Add<UrbanMenu>(menu, skin);
			urban.menuButtons.AddRange(Blanks(4));
			urban.menuButtonsRoll.AddRange(Blanks(4));
			urban.menuTitles.AddRange(Blanks(4));
			Add<CompetitionMenu>(menu, skin).schems = Blanks(2);
			var robotMenu = Add<RobotMenu>(menu, skin);
			Add<GameSetupMenu>(menu, skin);
			Add<ReviewMenu>(menu, skin);
			Add<RBC>(menu, skin);

			var nav = Make("Navigation");
			Add<MenuNavigation>(nav, skin);
			Add<ChooseRobot>(nav, skin);
			Add<ChooseGameMode>(nav, skin);
			Add<ChooseStartingPoint>(nav, skin);
			Add<PDFGeneration>(nav, skin);

			var preview = Make("Robot Preview");
			Add<RobotPreview>(preview, skin);
			robotMenu.robotpreview = preview;
			Add<Camera>(Make("Preview Camera"), skin);
		}

		static void Table()
		{
			var skin = new GUISkin();
			Add<Messenger>(Make("Messenger"), skin);
			var camera = Make("Main Camera");
			camera.tag = "MainCamera";
			Add<Camera>(camera, skin);

			// The triggers, with their lots, zones and approaches; positions in metres on the table.
			var triggers = Make("Triggers");
			var lots = Make("Parking Lots", triggers.transform);
			var lotNames = new[] { "Lot 1", "Lot 3", "Lot 4", "Lot 6", "Lot 9" };
			for (int i = 0; i < lotNames.Length; i++)
			{
				var lot = Make(lotNames[i], lots.transform, 0.4f + 0.45f * i, 1.7f);
				Add<ParkingLot>(lot, skin);
				Add<ParkingZone>(Make(lotNames[i] + " Zone A", lot.transform, lot.transform.position.x - 0.1f, 1.7f), skin);
				Add<ParkingZone>(Make(lotNames[i] + " Zone B", lot.transform, lot.transform.position.x + 0.1f, 1.7f), skin);
			}

			var homeBase = Make("Home Base", triggers.transform);
			var baseWrongWay = Make("Home Base Wrong Way", homeBase.transform);
			Add<WrongWay>(baseWrongWay, skin);
			Add<HomeBase>(homeBase, skin).sps = new[] { Make("Spawn 1", triggers.transform, 0.4f, 0.3f).transform, Make("Spawn 2", triggers.transform, 2.2f, 0.3f).transform };
			homeBase.GetComponent<HomeBase>().wrongWay = baseWrongWay;

			var junction = Make("Intersection", triggers.transform, 1.3f, 1f);
			Add<Intersection>(junction, skin);
			var approach = Add<StopSignal>(Make("Stop Approach", junction.transform, 1.3f, 0.8f), skin);
			approach.state = StopSignal.TriggerState.approach;
			var left = Add<StopSignal>(Make("Stop Left", junction.transform, 1.1f, 1f), skin);
			left.state = StopSignal.TriggerState.rightWay;
			approach.wrongWay = left.transform;
			Add<StopSignal>(Make("Stop Right", junction.transform, 1.5f, 1f), skin).state = StopSignal.TriggerState.rightWay;

			Add<WrongWay>(Make("Wrong Way", triggers.transform, 2f, 1f), skin);

			var yield = Make("Yield Zone", triggers.transform, 0.7f, 1f);
			Add<YieldZone>(yield, skin);
			Add<YieldApproach>(Make("Yield Approach", yield.transform, 0.7f, 0.8f), skin);
			Add<WrongWay>(Make("WrongWay", yield.transform, 0.7f, 1.2f), skin);

			var offRoad = Make("Off Road", triggers.transform);
			Add<OffRoad>(offRoad, skin);
			Add<OffRoadElement>(Make("Off Road 1", offRoad.transform, 0.1f, 1f), skin);
			Add<OffRoadElement>(Make("Off Road 2", offRoad.transform, 2.6f, 1f), skin);

			Add<StartPoint>(Make("sp1", null, 0.4f, 0.3f), skin);
			Add<StartPoint>(Make("sp2", null, 2.2f, 0.3f), skin);
			var themed = Make("Themed Assets");
			themed.SetActive(false);
			var ground = Make("Ground");
			ground.layer = 8;

			// The challenge: the robot's maker, its driving, the program buttons, the toolkit and the tracker.
			var challenge = Make("Challenge");
			Add<ChallengeManager>(challenge, skin);
			Add<InputController>(challenge, skin).enabled = false;
			Add<SmallMainGUI>(challenge, skin);
			var toolkitControl = Add<MeasurementToolKitControl>(challenge, skin);
			toolkitControl.ToolkitPref = ToolkitPrefab();
			toolkitControl.GoalsToTrack = lots.transform.Cast<Transform>().Select(t => t.gameObject).ToList();
			Add<GameManager>(challenge, skin);

			var game = Make("Game");
			var play = Add<GamePlay_MiniUrban>(Make("GamePlay", game.transform), skin);
			play.allTriggers = triggers;
			play.themedAssets = themed;
			Add<GameUI_MiniUrban>(Make("GameUI", game.transform), skin);

			Add<SelectableOverlay>(Make("Overlay"), skin);
		}

		static GameObject ToolkitPrefab()
		{
			var skin = new GUISkin();
			skin.customStyles = Enumerable.Range(0, 8).Select(i => new GUIStyle { name = "toolkit" + i }).ToArray();
			var prefab = Make("MeasurementToolkit");
			var gui = Add<ToolKitGUI>(prefab, skin);
			gui.MeasurementKit = Add<Toolkit>(prefab, skin);
			Host.KeepAsPrefab(prefab);
			return prefab;
		}
	}
}
