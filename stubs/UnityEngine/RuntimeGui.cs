// Stand-in for the Unity engine: IMGUI (GUI, GUIStyle). Nothing is drawn:
// each control of an OnGUI pass is recorded in EngineHost.GuiControls, and EngineHost.Click
// feeds clicks to the next pass.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public class GUIStyle
	{
		public GUIStyle() { }
	}

	public class GUI
	{
		public delegate void WindowFunction(int id);

		// A click is a control's text or its index in the pass (EngineHost.GuiControls).
		internal static readonly List<object> s_pendingClicks = new List<object>();
		static List<object> s_clicks = new List<object>();

		public static Color color { get; set; } = Color.white;
		public static Color backgroundColor { get; set; } = Color.white;
		public static Color contentColor { get; set; } = Color.white;
		public static bool enabled { get; set; } = true;
		public static bool changed { get; set; }
		public static int depth { get; set; }
		public static Matrix4x4 matrix { get; set; } = Matrix4x4.identity;

		internal static void BeginPass()
		{
			EngineHost.GuiControls.Clear();
			s_clicks = new List<object>(s_pendingClicks);
			s_pendingClicks.Clear();
			depth = 0;
		}

		internal static void EndPass()
		{
			s_clicks.Clear();
		}

		internal static void Clear()
		{
			s_pendingClicks.Clear();
			EndPass();
			color = backgroundColor = contentColor = Color.white;
			enabled = true;
			changed = false;
			depth = 0;
			matrix = Matrix4x4.identity;
		}

		static void Record(string kind, string text, Rect rect)
		{
			EngineHost.GuiControls.Add(new GuiControl(kind, text ?? "", rect));
		}

		static bool Clicked(string text)
		{
			if (!enabled || !(s_clicks.Remove(text) || s_clicks.Remove(EngineHost.GuiControls.Count - 1)))
				return false;
			changed = true;
			return true;
		}

		public static bool Button(Rect position, string text)
		{
			Record("Button", text, position);
			return Clicked(text ?? "");
		}

		public static void Label(Rect position, string text)
		{
			Record("Label", text, position);
		}

		static string Field(string kind, Rect position, string text)
		{
			text = text ?? "";
			Record(kind, text, position);
			return text;
		}

		/// <summary>
		/// Nothing can be typed here, so the text returns as given, with null as empty, whereas
		/// Unity returns the text as the user edited it.
		/// </summary>
		public static string TextField(Rect position, string text) { return Field("TextField", position, text); }
		public static string TextArea(Rect position, string text) { return Field("TextArea", position, text); }

		public static bool Toggle(Rect position, bool value, string text)
		{
			Record("Toggle", text, position);
			return Clicked(text ?? "") ? !value : value;
		}

		public static void DrawTexture(Rect position, Texture image) { Record("DrawTexture", image ? image.name : "", position); }
		public static void DrawTexture(Rect position, Texture image, ScaleMode scaleMode, bool alphaBlend, float imageAspect) { DrawTexture(position, image); }

		/// <summary>
		/// Here the window function runs inside this call and the rect returns unchanged, whereas
		/// Unity runs window functions after the rest of the pass and returns the rect as dragged.
		/// </summary>
		public static Rect Window(int id, Rect clientRect, WindowFunction func, string text)
		{
			Record("Window", text, clientRect);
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

		public static void BringWindowToBack(int windowID) { Record("BringWindowToBack", windowID.ToString(), new Rect(0f, 0f, 0f, 0f)); }
	}
}
