// Stand-in of the engine's runtime services (Debug, Time, Screen, Application, Input, Random, Texture2D): plain
// working forms, driven by the host.
using System;
using System.IO;

namespace UnityEngine
{
	public static class Debug
	{
		public static void Log(object message) { Host.Print(message == null ? "Null" : message.ToString()); }
		public static void LogWarning(object message) { Host.Print("Warning: " + message); }
		public static void LogError(object message) { Host.Print("Error: " + message); }
	}

	public static class Time
	{
		public static float deltaTime { get { return Host.step; } }
		public static float fixedDeltaTime { get { return Host.step; } }
		public static float time { get; internal set; }
		public static float timeSinceLevelLoad { get; internal set; }
	}

	public static class Screen
	{
		public static int width = 800;
		public static int height = 600;
	}

	public static class Application
	{
		public static int targetFrameRate = -1;
		public static int loadedLevel { get; internal set; }
		public static string persistentDataPath
		{
			get { var p = Path.Combine(Path.GetTempPath(), "robot-city"); Directory.CreateDirectory(p); return p; }
		}
		public static void LoadLevel(int index) { Host.pendingLevel = index; }
		public static void OpenURL(string url) { Host.Print("OpenURL: " + url); }
		public static void Quit() { Host.quit = true; Host.Print("Quit"); }
	}

	public static class Input
	{
		/// <summary>Screen coordinates, y counted from the bottom.</summary>
		public static Vector3 mousePosition;
		internal static bool buttonDown;
		/// <summary>
		/// Down reads the same as held here, unlike Unity, where GetMouseButtonDown is true only in
		/// the frame of the press; only button 0 ever reads as pressed.
		/// </summary>
		public static bool GetMouseButtonDown(int button) { return button == 0 && buttonDown; }
		public static bool GetMouseButton(int button) { return button == 0 && buttonDown; }
	}

	public static class Random
	{
		internal static System.Random rng = new System.Random();
		public static int Range(int min, int max) { return rng.Next(min, max); }
		public static float Range(float min, float max) { return min + (float)rng.NextDouble() * (max - min); }
	}

	public class Texture : Object
	{
		public virtual int width { get; set; }
		public virtual int height { get; set; }
	}

	/// <summary>A blank placeholder: only its size is kept.</summary>
	public class Texture2D : Texture
	{
		public Texture2D(int width, int height) { this.width = width; this.height = height; }
	}
}
