// Stand-in for the Unity engine: IMGUI (GUI, GUIStyle, GUIContent, GUISkin). Nothing is drawn:
// each control of an OnGUI pass is recorded in EngineHost.GuiControls, and EngineHost.Click/Type
// feed input to the next pass.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public class GUIContent
	{
		public string text;
		public Texture image;
		public string tooltip;

		public GUIContent() { text = ""; }
		public GUIContent(string text) { this.text = text; }
		public GUIContent(string text, Texture image) { this.text = text; this.image = image; }
		public GUIContent(Texture image) { this.image = image; text = ""; }
		public GUIContent(GUIContent src) { text = src.text; image = src.image; tooltip = src.tooltip; }
	}

	public class GUIStyle
	{
		public string name = "";
		public int fontSize;
		public bool wordWrap;
		public bool richText;
		public Font font;

		public GUIStyle() { }

		public GUIStyle(GUIStyle other)
		{
			if (other == null)
				return;
			name = other.name;
			fontSize = other.fontSize;
			wordWrap = other.wordWrap;
			richText = other.richText;
			font = other.font;
		}
	}

	public sealed class GUISkin : ScriptableObject
	{
		public Font font;
		public GUIStyle box = new GUIStyle();
		public GUIStyle button = new GUIStyle();
		public GUIStyle label = new GUIStyle();
		public GUIStyle textField = new GUIStyle();
		public GUIStyle textArea = new GUIStyle();
		public GUIStyle toggle = new GUIStyle();
		public GUIStyle window = new GUIStyle();
	}

	public class GUI
	{
		public delegate void WindowFunction(int id);

		internal static readonly List<string> s_pendingClicks = new List<string>();
		internal static readonly Dictionary<string, string> s_pendingTypes = new Dictionary<string, string>();
		static List<string> s_clicks = new List<string>();
		static Dictionary<string, string> s_types = new Dictionary<string, string>();
		static int s_textFields;
		static string s_lastLabel;
		static GUISkin s_skin;

		public static Color color { get; set; } = Color.white;
		public static Color backgroundColor { get; set; } = Color.white;
		public static Color contentColor { get; set; } = Color.white;
		public static bool enabled { get; set; } = true;
		public static bool changed { get; set; }
		public static int depth { get; set; }
		public static Matrix4x4 matrix { get; set; } = Matrix4x4.identity;
		public static string tooltip { get; set; }

		public static GUISkin skin
		{
			get
			{
				if (!s_skin)
					s_skin = ScriptableObject.CreateInstance<GUISkin>();
				return s_skin;
			}
			set { s_skin = value; }
		}

		internal static void BeginPass()
		{
			EngineHost.GuiControls.Clear();
			s_clicks = new List<string>(s_pendingClicks);
			s_pendingClicks.Clear();
			s_types = new Dictionary<string, string>(s_pendingTypes);
			s_pendingTypes.Clear();
			s_textFields = 0;
			s_lastLabel = null;
			depth = 0;
		}

		internal static void EndPass()
		{
			s_clicks.Clear();
			s_types.Clear();
		}

		internal static void Clear()
		{
			s_pendingClicks.Clear();
			s_pendingTypes.Clear();
			EndPass();
			color = backgroundColor = contentColor = Color.white;
			enabled = true;
			changed = false;
			depth = 0;
			matrix = Matrix4x4.identity;
			s_skin = null;
		}

		static void Record(string kind, string text, Rect rect)
		{
			EngineHost.GuiControls.Add(new GuiControl(kind, text ?? "", rect));
		}

		static bool Clicked(string text)
		{
			if (!enabled || !s_clicks.Remove(text))
				return false;
			changed = true;
			return true;
		}

		static string Text(GUIContent content) { return content == null ? "" : content.text; }

		public static bool Button(Rect position, string text)
		{
			Record("Button", text, position);
			s_lastLabel = null;
			return Clicked(text ?? "");
		}

		public static bool Button(Rect position, string text, GUIStyle style) { return Button(position, text); }
		public static bool Button(Rect position, GUIContent content) { return Button(position, Text(content)); }
		public static bool Button(Rect position, GUIContent content, GUIStyle style) { return Button(position, Text(content)); }
		public static bool Button(Rect position, Texture image) { return Button(position, ""); }
		public static bool Button(Rect position, Texture image, GUIStyle style) { return Button(position, ""); }

		public static void Label(Rect position, string text)
		{
			Record("Label", text, position);
			s_lastLabel = text;
		}

		public static void Label(Rect position, string text, GUIStyle style) { Label(position, text); }
		public static void Label(Rect position, GUIContent content) { Label(position, Text(content)); }
		public static void Label(Rect position, GUIContent content, GUIStyle style) { Label(position, Text(content)); }
		public static void Label(Rect position, Texture image) { Label(position, ""); }

		public static void Box(Rect position, string text) { Record("Box", text, position); }
		public static void Box(Rect position, string text, GUIStyle style) { Box(position, text); }
		public static void Box(Rect position, GUIContent content) { Box(position, Text(content)); }

		static string Field(string kind, Rect position, string text)
		{
			text = text ?? "";
			string index = s_textFields.ToString();
			s_textFields++;
			string typed;
			if (s_types.TryGetValue(index, out typed) || s_types.TryGetValue(text, out typed)
				|| (s_lastLabel != null && s_types.TryGetValue(s_lastLabel, out typed)))
			{
				s_types.Remove(index);
				s_types.Remove(text);
				if (s_lastLabel != null)
					s_types.Remove(s_lastLabel);
				if (enabled)
				{
					text = typed;
					changed = true;
				}
			}
			Record(kind, text, position);
			s_lastLabel = null;
			return text;
		}

		public static string TextField(Rect position, string text) { return Field("TextField", position, text); }
		public static string TextField(Rect position, string text, int maxLength) { return Field("TextField", position, text); }
		public static string TextField(Rect position, string text, GUIStyle style) { return Field("TextField", position, text); }
		public static string TextField(Rect position, string text, int maxLength, GUIStyle style) { return Field("TextField", position, text); }
		public static string TextArea(Rect position, string text) { return Field("TextArea", position, text); }
		public static string TextArea(Rect position, string text, int maxLength) { return Field("TextArea", position, text); }
		public static string TextArea(Rect position, string text, GUIStyle style) { return Field("TextArea", position, text); }
		public static string TextArea(Rect position, string text, int maxLength, GUIStyle style) { return Field("TextArea", position, text); }

		public static bool Toggle(Rect position, bool value, string text)
		{
			Record("Toggle", text, position);
			s_lastLabel = null;
			return Clicked(text ?? "") ? !value : value;
		}

		public static bool Toggle(Rect position, bool value, string text, GUIStyle style) { return Toggle(position, value, text); }
		public static bool Toggle(Rect position, bool value, GUIContent content) { return Toggle(position, value, Text(content)); }

		public static float HorizontalSlider(Rect position, float value, float leftValue, float rightValue)
		{
			Record("HorizontalSlider", value.ToString(System.Globalization.CultureInfo.InvariantCulture), position);
			return value;
		}

		public static void DrawTexture(Rect position, Texture image) { Record("DrawTexture", image ? image.name : "", position); }
		public static void DrawTexture(Rect position, Texture image, ScaleMode scaleMode) { DrawTexture(position, image); }
		public static void DrawTexture(Rect position, Texture image, ScaleMode scaleMode, bool alphaBlend) { DrawTexture(position, image); }
		public static void DrawTexture(Rect position, Texture image, ScaleMode scaleMode, bool alphaBlend, float imageAspect) { DrawTexture(position, image); }

		public static Rect Window(int id, Rect clientRect, WindowFunction func, string text)
		{
			Record("Window", text, clientRect);
			s_lastLabel = null;
			if (func != null)
			{
				try
				{
					func(id);
				}
				catch (Exception e)
				{
					Debug.LogException(e);
				}
			}
			return clientRect;
		}

		public static Rect Window(int id, Rect clientRect, WindowFunction func, string text, GUIStyle style) { return Window(id, clientRect, func, text); }
		public static Rect Window(int id, Rect clientRect, WindowFunction func, GUIContent content) { return Window(id, clientRect, func, Text(content)); }

		public static void BringWindowToBack(int windowID) { Record("BringWindowToBack", windowID.ToString(), new Rect(0f, 0f, 0f, 0f)); }
		public static void BringWindowToFront(int windowID) { }
		public static void FocusWindow(int windowID) { }
		public static void DragWindow() { }
		public static void DragWindow(Rect position) { }
	}
}
