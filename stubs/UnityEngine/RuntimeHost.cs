// Stand-in for the Unity engine: the player loop. EngineHost is the host's handle on it (one call
// runs one frame), Time follows it.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public class Time
	{
		internal static double s_time, s_unscaledTime, s_fixedTime, s_realtime, s_levelLoadTime;
		internal static float s_deltaTime;
		internal static bool s_inFixed;
		static float s_timeScale = 1f;
		static float s_fixedDeltaTime = 0.02f;

		public static float time { get { return (float)(s_inFixed ? s_fixedTime : s_time); } }
		public static float deltaTime { get { return s_inFixed ? s_fixedDeltaTime : s_deltaTime; } }
		public static float fixedDeltaTime { get { return s_fixedDeltaTime; } set { s_fixedDeltaTime = Math.Max(0.0001f, value); } }
		public static float timeScale { get { return s_timeScale; } set { s_timeScale = Math.Max(0f, value); } }
		public static float realtimeSinceStartup { get { return (float)s_realtime; } }
		public static float timeSinceLevelLoad { get { return (float)(s_time - s_levelLoadTime); } }
		public static int frameCount { get; internal set; }
		public static int renderedFrameCount { get { return frameCount; } }

		internal static void Clear()
		{
			s_time = s_unscaledTime = s_fixedTime = s_realtime = s_levelLoadTime = 0;
			s_deltaTime = 0f;
			s_inFixed = false;
			s_timeScale = 1f;
			s_fixedDeltaTime = 0.02f;
			frameCount = 0;
		}
	}

	public record GuiControl(string Kind, string Text, Rect Rect);

	public static class EngineHost
	{
		/// <summary>Scene names by build index, for Application.LoadLevel (name to index and back).</summary>
		public static List<string> SceneNames = new List<string>();

		/// <summary>Objects the host places under a Resources path (prefabs): Resources.Load returns them, or
		/// the component of the asked type on a GameObject, before looking for a text file.</summary>
		public static readonly Dictionary<string, Object> ResourceObjects = new Dictionary<string, Object>();

		/// <summary>Every url Application.OpenURL was given.</summary>
		public static readonly List<string> OpenedUrls = new List<string>();

		/// <summary>Set by Application.Quit.</summary>
		public static bool QuitRequested;

		/// <summary>The GUI controls of the last OnGUI pass, in call order.</summary>
		public static readonly List<GuiControl> GuiControls = new List<GuiControl>();

		/// <summary>Keys that Input.GetKeyUp reports as released during the next frame.</summary>
		public static readonly HashSet<KeyCode> KeysUp = new HashSet<KeyCode>();

		static bool s_inFrame;
		static string s_pendingLevel;
		static int s_pendingIndex;
		static AsyncOperation s_pendingOp;

		/// <summary>Runs one frame that lasts deltaTime seconds (real time; game time is scaled by Time.timeScale).</summary>
		public static void Frame(float deltaTime)
		{
			if (s_inFrame)
				throw new InvalidOperationException("EngineHost.Frame called from inside a frame.");
			s_inFrame = true;
			try
			{
				RunFrame(deltaTime);
			}
			finally
			{
				s_inFrame = false;
			}
		}

		static void RunFrame(float dt)
		{
			if (dt < 0f)
				dt = 0f;
			Time.frameCount++;
			Time.s_unscaledTime += dt;
			Time.s_realtime += dt;
			Time.s_deltaTime = dt * Time.timeScale;
			Time.s_time += Time.s_deltaTime;

			RunStarts();
			while (Time.s_fixedTime + Time.fixedDeltaTime <= Time.s_time + 1e-6)
			{
				Time.s_fixedTime += Time.fixedDeltaTime;
				Time.s_inFixed = true;
				try
				{
					RunStarts();
					ForEachRunning(m => m.FixedUpdate);
					Coroutines.Resume(Coroutine.Wait.Fixed);
				}
				finally
				{
					Time.s_inFixed = false;
				}
			}
			RunStarts();
			ForEachRunning(m => m.Update);
			Coroutines.ResumeFrame();
			Invokes.Run();
			ForEachRunning(m => m.LateUpdate);
			GUI.BeginPass();
			ForEachRunning(m => m.OnGUI);
			GUI.EndPass();
			Coroutines.Resume(Coroutine.Wait.EndOfFrame);
			Lifecycle.RunPendingDestroys();
			if (s_pendingLevel != null && (s_pendingOp == null || s_pendingOp.allowSceneActivation))
				DoLoad();
			KeysUp.Clear();
			Lifecycle.Sweep();
		}

		static void RunStarts()
		{
			List<MonoBehaviour> list = Lifecycle.s_behaviours;
			for (int i = 0; i < list.Count; i++)
			{
				MonoBehaviour mb = list[i];
				if (mb.m_started || !mb.m_live || mb.m_destroyed)
					continue;
				mb.m_started = true;
				Messages.Invoke(mb, mb.m_msgs.Start, null);
			}
		}

		static void ForEachRunning(Func<Messages.TypeMessages, Messages.Msg> pick)
		{
			List<MonoBehaviour> list = Lifecycle.s_behaviours;
			int n = list.Count;
			for (int i = 0; i < n && i < list.Count; i++)
			{
				MonoBehaviour mb = list[i];
				if (!mb.m_live || !mb.m_started || mb.m_destroyed)
					continue;
				Messages.Msg m = pick(mb.m_msgs);
				if (m != null)
					Messages.Invoke(mb, m, null);
			}
		}

		/// <summary>Destroys every object at once (with OnDisable/OnDestroy) and clears time, the loaded
		/// level, coroutines, invokes, the GUI records, opened urls, the quit flag and the log callback.
		/// PlayerPrefs stay.</summary>
		public static void Reset()
		{
			Lifecycle.DestroyAll();
			Coroutines.Clear();
			Invokes.Clear();
			Time.Clear();
			Application.s_loadedLevelName = "";
			Application.s_loadedLevel = -1;
			Application.s_logCallback = null;
			s_pendingLevel = null;
			s_pendingOp = null;
			GuiControls.Clear();
			ResourceObjects.Clear();
			GUI.Clear();
			OpenedUrls.Clear();
			KeysUp.Clear();
			QuitRequested = false;
		}

		/// <summary>Sends OnApplicationQuit to every running MonoBehaviour and saves PlayerPrefs.</summary>
		public static void Quit()
		{
			Messages.Broadcast("OnApplicationQuit", null, false);
			PlayerPrefs.Save();
		}

		/// <summary>Sends OnApplicationFocus(focus) to every running MonoBehaviour.</summary>
		public static void SendFocus(bool focus) { Messages.Broadcast("OnApplicationFocus", focus, true); }

		/// <summary>Sends OnApplicationPause(pause) to every running MonoBehaviour.</summary>
		public static void SendPause(bool pause) { Messages.Broadcast("OnApplicationPause", pause, true); }

		/// <summary>The first GUI.Button or GUI.Toggle with this text in the next OnGUI pass is clicked
		/// (returns true; a Toggle flips). Several clicks may wait for the same pass.</summary>
		public static void Click(string text) { GUI.s_pendingClicks.Add(text); }

		/// <summary>The GUI.Button or GUI.Toggle at this index of GuiControls in the next OnGUI pass is clicked,
		/// whatever its text.</summary>
		public static void Click(int index) { GUI.s_pendingClicks.Add(index); }

		/// <summary>Drops the PlayerPrefs in memory; the next access reads the file again.</summary>
		public static void ReloadPrefs() { PlayerPrefs.Unload(); }

		internal static void RequestLoad(string name, int index, AsyncOperation op)
		{
			s_pendingLevel = name;
			s_pendingIndex = index;
			s_pendingOp = op;
			if (!s_inFrame && op == null)
				DoLoad();
		}

		static void DoLoad()
		{
			string name = s_pendingLevel;
			int index = s_pendingIndex;
			AsyncOperation op = s_pendingOp;
			s_pendingLevel = null;
			s_pendingOp = null;
			Application.s_loadedLevelName = name;
			Application.s_loadedLevel = index;
			Lifecycle.DestroySceneObjects();
			Time.s_levelLoadTime = Time.s_time;
			if (op != null)
			{
				op.m_progress = 1f;
				op.m_isDone = true;
			}
			Messages.Broadcast("OnLevelWasLoaded", index, true);
		}
	}
}
