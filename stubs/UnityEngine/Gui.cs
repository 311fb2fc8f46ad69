// Stand-in of the engine's immediate-mode GUI: no drawing, but every control drawn in OnGUI is recorded for the frame
// (kind, text, tooltip, style name, enabled), and the host can click a recorded control: in the next frame the control
// of the same kind, text, tooltip and style, and the same count among those, returns the click. Layout groups and
// areas only pair up; they place nothing.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public class GuiControl
	{
		public int index;
		public string kind, text, tooltip, style;
		public bool enabled, clickable;
		internal string key;
		internal int occurrence;
		public override string ToString()
		{
			return string.Format("#{0} {1} \"{2}\"{3} style={4}{5}", index, kind, text,
				string.IsNullOrEmpty(tooltip) ? "" : " tooltip=" + tooltip, style, enabled ? "" : " disabled");
		}
	}

	public enum TextAnchor { UpperLeft, UpperCenter, UpperRight, MiddleLeft, MiddleCenter, MiddleRight, LowerLeft, LowerCenter, LowerRight }
	public enum FocusType { Passive, Keyboard }

	public class GUIContent
	{
		public string text = "", tooltip = "";
		public Texture image;
		public static readonly GUIContent none = new GUIContent("");
		public GUIContent() { }
		public GUIContent(string text) { this.text = text; }
		public GUIContent(string text, string tooltip) { this.text = text; this.tooltip = tooltip; }
		public GUIContent(Texture image) { this.image = image; }
		public static implicit operator GUIContent(string s) { return new GUIContent(s); }
	}

	public class GUIStyleState
	{
		public Texture2D background;
		public Color textColor;
	}

	public class RectOffset
	{
		public int left, right, top, bottom;
	}

	public class GUIStyle
	{
		public string name = "";
		public GUIStyleState normal = new GUIStyleState(), hover = new GUIStyleState(), active = new GUIStyleState(), onNormal = new GUIStyleState();
		public RectOffset margin = new RectOffset(), padding = new RectOffset();
		public float fixedWidth, fixedHeight;
		public TextAnchor alignment;
		/// <summary>
		/// Each read gives a new style here, so a change made to it does not carry over to the next
		/// read. Unity returns one shared style.
		/// </summary>
		public static GUIStyle none { get { return new GUIStyle { name = "none" }; } }

		public GUIStyle() { }
		public GUIStyle(GUIStyle other)
		{
			// Unity's copy constructor copies every setting. This one keeps only the name, fixed
			// size, alignment and the normal, hover and onNormal states, and leaves active, margin
			// and padding at their defaults.
			name = other.name; fixedWidth = other.fixedWidth; fixedHeight = other.fixedHeight; alignment = other.alignment;
			normal = new GUIStyleState { background = other.normal.background, textColor = other.normal.textColor };
			hover = new GUIStyleState { background = other.hover.background, textColor = other.hover.textColor };
			onNormal = new GUIStyleState { background = other.onNormal.background, textColor = other.onNormal.textColor };
		}
		/// <summary>A style named by a string is the current skin's style of that name; the empty name is none.</summary>
		public static implicit operator GUIStyle(string s) { return string.IsNullOrEmpty(s) ? none : GUI.skin.GetStyle(s); }
	}

	public class GUISkin : Object
	{
		readonly Dictionary<string, GUIStyle> styles = new Dictionary<string, GUIStyle>();
		public GUIStyle[] customStyles = new GUIStyle[0];
		public GUIStyle window = new GUIStyle { name = "window" };
		public GUIStyle box = new GUIStyle { name = "box" };
		public GUIStyle button = new GUIStyle { name = "button" };
		public GUIStyle label = new GUIStyle { name = "label" };

		/// <summary>The skin's style of that name, made blank on first use.</summary>
		public GUIStyle GetStyle(string styleName)
		{
			GUIStyle s;
			// A name the skin lacks gets a new blank style here, kept for later calls. Unity
			// instead warns that it cannot find the style and returns the skin's error style.
			if (!styles.TryGetValue(styleName, out s)) styles[styleName] = s = new GUIStyle { name = styleName };
			return s;
		}
	}

	public class GUILayoutOption { }

	public class Event
	{
		/// <summary>
		/// Each read gives a fresh event that holds only the mouse position. Unity's current event
		/// also carries its type, button and keys.
		/// </summary>
		public static Event current { get { return new Event(); } }
		/// <summary>GUI coordinates: y counted from the top.</summary>
		public Vector2 mousePosition { get { return new Vector2(Input.mousePosition.x, Screen.height - Input.mousePosition.y); } }
	}

	/// <summary>The frame's record of controls and the host's pending click.</summary>
	internal static class Imgui
	{
		internal static List<GuiControl> frame = new List<GuiControl>(), last = new List<GuiControl>();
		internal static GuiControl pendingClick, pointer;
		internal static int controlIds;

		static bool Same(GuiControl a, GuiControl b) { return b != null && a.key == b.key && a.occurrence == b.occurrence; }

		internal static void BeginFrame()
		{
			frame = new List<GuiControl>();
			controlIds = 0;
			GUI.tooltip = "";
		}

		/// <summary>Each behaviour's OnGUI starts with the default skin, enabled, white and untransformed.</summary>
		internal static void BeginBehaviour()
		{
			GUI.skin = null;
			GUI.enabled = true;
			GUI.color = Color.white;
			GUI.matrix = Matrix4x4.identity;
		}

		internal static void EndFrame()
		{
			last = frame;
			pendingClick = null;
		}

		internal static bool Record(string kind, GUIContent content, GUIStyle style, bool clickable)
		{
			var c = new GuiControl
			{
				index = frame.Count, kind = kind, text = content == null ? "" : content.text ?? "",
				tooltip = content == null ? "" : content.tooltip ?? "", style = style == null ? "" : style.name,
				enabled = GUI.enabled, clickable = clickable
			};
			c.key = kind.Split('[')[0] + "|" + c.text + "|" + c.tooltip + "|" + c.style;
			c.occurrence = frame.Count(x => x.key == c.key);
			frame.Add(c);
			if (Same(c, pointer)) GUI.tooltip = c.tooltip;
			return clickable && c.enabled && Same(c, pendingClick);
		}
	}

	public static class GUI
	{
		public delegate void WindowFunction(int id);

		public static bool enabled = true;
		public static Color color = Color.white, contentColor = Color.white, backgroundColor = Color.white;
		public static Matrix4x4 matrix = Matrix4x4.identity;
		public static int depth;
		public static string tooltip = "";
		static GUISkin _skin = new GUISkin();
		public static GUISkin skin { get { return _skin; } set { _skin = value ?? new GUISkin(); } }

		public static bool Button(Rect r, string text) { return Button(r, new GUIContent(text), skin.button); }
		public static bool Button(Rect r, string text, GUIStyle style) { return Button(r, new GUIContent(text), style); }
		public static bool Button(Rect r, GUIContent content, GUIStyle style) { return Imgui.Record("Button", content, style, true); }
		public static bool Toggle(Rect r, bool value, GUIContent content, GUIStyle style) { return Imgui.Record("Toggle" + (value ? "[on]" : "[off]"), content, style, true) ? !value : value; }
		public static bool Toggle(Rect r, bool value, string text, GUIStyle style) { return Toggle(r, value, new GUIContent(text), style); }
		public static void Label(Rect r, string text) { Label(r, new GUIContent(text), skin.label); }
		public static void Label(Rect r, string text, GUIStyle style) { Label(r, new GUIContent(text), style); }
		public static void Label(Rect r, Texture image) { Label(r, new GUIContent(image), skin.label); }
		public static void Label(Rect r, Texture image, GUIStyle style) { Label(r, new GUIContent(image), style); }
		public static void Label(Rect r, GUIContent content, GUIStyle style) { Imgui.Record("Label", content, style, false); }
		public static void Box(Rect r, string text) { Imgui.Record("Box", new GUIContent(text), skin.box, false); }

		/// <summary>Recorded as a texture with its drawn corners: GUI.matrix applied to the rect's top edge.</summary>
		public static void DrawTexture(Rect r, Texture image)
		{
			var a = matrix.MultiplyPoint(new Vector2(r.x, r.y));
			var b = matrix.MultiplyPoint(new Vector2(r.x + r.width, r.y));
			Imgui.Record("Texture", new GUIContent(a + " to " + b), null, false);
		}

		public static void BeginGroup(Rect r) { }
		public static void BeginGroup(Rect r, Texture image) { }
		public static void EndGroup() { }

		public static Rect Window(int id, Rect r, WindowFunction func, string text, GUIStyle style)
		{
			Imgui.Record("Window", new GUIContent(text), style, false);
			func(id);
			return r;
		}

		/// <summary>The host has no drag input, so a window stays where it is.</summary>
		public static void DragWindow() { }

		public static int SelectionGrid(Rect r, int selected, string[] texts, int xCount, GUIStyle style)
		{
			for (int i = 0; i < texts.Length; i++)
				if (Imgui.Record("SelectionGrid" + (i == selected ? "[on]" : "[off]"), new GUIContent(texts[i]), style, true)) selected = i;
			return selected;
		}
	}

	public static class GUILayout
	{
		public static GUILayoutOption Width(float w) { return new GUILayoutOption(); }
		public static GUILayoutOption Height(float h) { return new GUILayoutOption(); }

		public static bool Button(string text, params GUILayoutOption[] o) { return GUI.Button(default(Rect), text); }
		public static bool Button(string text, GUIStyle style, params GUILayoutOption[] o) { return GUI.Button(default(Rect), text, style); }
		public static bool Button(GUIContent content, GUIStyle style, params GUILayoutOption[] o) { return GUI.Button(default(Rect), content, style); }
		public static bool Toggle(bool value, string text, GUIStyle style, params GUILayoutOption[] o) { return GUI.Toggle(default(Rect), value, text, style); }
		public static bool Toggle(bool value, GUIContent content, GUIStyle style, params GUILayoutOption[] o) { return GUI.Toggle(default(Rect), value, content, style); }
		public static void Label(string text, params GUILayoutOption[] o) { GUI.Label(default(Rect), text); }
		public static void Label(string text, GUIStyle style, params GUILayoutOption[] o) { GUI.Label(default(Rect), text, style); }
		public static void Label(GUIContent content, GUIStyle style, params GUILayoutOption[] o) { GUI.Label(default(Rect), content, style); }
		public static void Label(Texture image, GUIStyle style, params GUILayoutOption[] o) { GUI.Label(default(Rect), image, style); }
		public static void Box(string text, params GUILayoutOption[] o) { GUI.Box(default(Rect), text); }
		public static int SelectionGrid(int selected, string[] texts, int xCount, GUIStyle style, params GUILayoutOption[] o) { return GUI.SelectionGrid(default(Rect), selected, texts, xCount, style); }

		public static void Space(float pixels) { }
		public static void FlexibleSpace() { }
		public static void BeginArea(Rect r) { }
		public static void BeginArea(Rect r, GUIStyle style) { }
		public static void BeginArea(Rect r, string text, GUIStyle style) { }
		public static void BeginArea(Rect r, GUIContent content, GUIStyle style) { }
		public static void EndArea() { }
		public static void BeginHorizontal(params GUILayoutOption[] o) { }
		public static void BeginHorizontal(GUIStyle style, params GUILayoutOption[] o) { }
		public static void EndHorizontal() { }
		public static void BeginVertical(params GUILayoutOption[] o) { }
		public static void BeginVertical(GUIStyle style, params GUILayoutOption[] o) { }
		public static void EndVertical() { }
	}

	public static class GUIUtility
	{
		public static int GetControlID(FocusType focus) { return ++Imgui.controlIds; }

		public static void ScaleAroundPivot(Vector2 scale, Vector2 pivot)
		{
			GUI.matrix = new Matrix4x4 { m = GUI.matrix.m * System.Numerics.Matrix3x2.CreateScale(scale.x, scale.y, new System.Numerics.Vector2(pivot.x, pivot.y)) };
		}

		/// <summary>Degrees, clockwise on screen (GUI y points down).</summary>
		public static void RotateAroundPivot(float angle, Vector2 pivot)
		{
			GUI.matrix = new Matrix4x4 { m = GUI.matrix.m * System.Numerics.Matrix3x2.CreateRotation(angle * (float)Math.PI / 180f, new System.Numerics.Vector2(pivot.x, pivot.y)) };
		}
	}
}
