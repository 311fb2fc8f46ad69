// The start: a console host standing in for the engine's player. It signs in to a service stand-in when asked,
// builds the game's scenes (Scenes.cs), runs frames and takes typed commands, one a line.
using System;
using System.Globalization;
using System.Linq;
using System.Text;
using UnityEngine;

namespace RobotCityPlayer
{
	public class Player
	{
		readonly StringBuilder output = new StringBuilder();

		/// <param name="args">RBC's switches, and "cs2n" or "renmeren" to sign in to that service.</param>
		public Player(string[] args)
		{
			Host.Output = line => output.AppendLine(line);
			if (args.Any(a => a.ToLower() == "cs2n")) Session.current = new CS2N();
			else if (args.Any(a => a.ToLower() == "renmeren")) Session.current = new RENMEREN();
			Scenes.Register();
			Host.Start(0);
			Frames(1);
		}

		public bool Done { get { return Host.QuitRequested; } }

		/// <summary>What was printed since the last call.</summary>
		public string TakeOutput()
		{
			var s = output.ToString();
			output.Clear();
			return s;
		}

		/// <summary>Runs one command and returns what it printed.</summary>
		public string Run(string line)
		{
			var words = line.Trim().Split(new[] { ' ' }, 2, StringSplitOptions.RemoveEmptyEntries);
			if (words.Length == 0) return TakeOutput();
			string arg = words.Length > 1 ? words[1].Trim() : "";
			switch (words[0].ToLower())
			{
			case "show":
				foreach (var c in Host.Controls) output.AppendLine(c.ToString());
				break;
			case "click":
				int n;
				bool found = int.TryParse(arg, out n) ? Host.Click(n) : Host.Click(arg);
				if (!found) output.AppendLine("no control to click: " + arg);
				else Frames(3);
				break;
			case "wait":
				Frames(Math.Max(1, (int)Math.Round(Number(arg) / Host.step)));
				break;
			case "enter":
			case "exit":
				Touch(words[0].ToLower() == "enter" ? "OnTriggerEnter" : "OnTriggerExit", arg);
				break;
			case "speed":
				var robot = Robot();
				if (robot == null) output.AppendLine("no robot");
				else robot.GetComponent<Rigidbody>().velocity = robot.transform.forward * Number(arg);
				Frames(1);
				break;
			case "mouse":
				var xy = arg.Split(' ');
				Host.Mouse(Number(xy[0]), Number(xy[1]));
				Frames(1);
				break;
			case "quit":
				Application.Quit();
				break;
			default:
				output.AppendLine("commands: show, click N|TEXT, wait SECONDS, enter OBJECT [WHEELS], exit OBJECT [WHEELS], speed V, mouse X Y, quit");
				break;
			}
			return TakeOutput();
		}

		static float Number(string s) { return float.Parse(s, CultureInfo.InvariantCulture); }

		static GameObject Robot()
		{
			var cm = UnityEngine.Object.FindObjectOfType<ChallengeManager>();
			return cm == null ? null : cm.currentRobot;
		}

		/// <summary>"OBJECT [WHEELS]": that many of the robot's wheel colliders (all by default) touch the trigger.</summary>
		void Touch(string message, string arg)
		{
			int wheels = 4, cut = arg.LastIndexOf(' ');
			var target = GameObject.Find(arg);
			if (target == null && cut > 0 && int.TryParse(arg.Substring(cut + 1), out wheels)) target = GameObject.Find(arg = arg.Substring(0, cut));
			else wheels = 4;
			var robot = Robot();
			if (target == null || robot == null) output.AppendLine(target == null ? "no object: " + arg : "no robot");
			else foreach (var wheel in robot.GetComponentsInChildren<Collider>().Where(c => c.CompareTag("Wheel")).Take(wheels))
				target.SendMessage(message, wheel);
			Frames(1);
		}

		/// <summary>Runs that many frames, and more while a level load is pending: a scene about to go takes no input.</summary>
		void Frames(int count)
		{
			for (int i = 0; (i < count || Host.LoadPending) && !Done; i++)
			{
				int level = Application.loadedLevel;
				Host.Frame();
				if (level != Application.loadedLevel) output.AppendLine("[level " + level + " -> " + Application.loadedLevel + "]");
			}
		}
	}
}
