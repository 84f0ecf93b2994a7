// Stand-in for the Unity engine: Application (levels without scenes, paths, platform, log callback),
// PlayerPrefs saved to a file, Resources of text assets, TextAsset and Debug.
using System;
using System.Collections.Generic;
using System.IO;
using System.Text.Json;

namespace UnityEngine
{
	public class Application
	{
		public delegate void LogCallback(string condition, string stackTrace, LogType type);

		internal static string s_loadedLevelName = "";
		internal static int s_loadedLevel = -1;
		internal static LogCallback s_logCallback;

		public static string loadedLevelName { get { return s_loadedLevelName; } }
		public static int loadedLevel { get { return s_loadedLevel; } }

		public static void LoadLevel(string name) { EngineHost.RequestLoad(name, EngineHost.SceneNames.IndexOf(name), null); }

		public static void LoadLevel(int index) { EngineHost.RequestLoad(SceneName(index), index, null); }

		public static AsyncOperation LoadLevelAsync(string name) { return LoadAsync(name, EngineHost.SceneNames.IndexOf(name)); }

		static AsyncOperation LoadAsync(string name, int index)
		{
			AsyncOperation op = new AsyncOperation { m_progress = 0.9f };
			EngineHost.RequestLoad(name, index, op);
			return op;
		}

		static string SceneName(int index)
		{
			return index >= 0 && index < EngineHost.SceneNames.Count ? EngineHost.SceneNames[index] : "";
		}

		public static bool isPlaying { get { return true; } }
		public static bool isEditor { get { return false; } }
		/// <summary>
		/// These give fixed answers on any machine, where Unity reports the real platform, system
		/// language and network state.
		/// </summary>
		public static RuntimePlatform platform { get { return RuntimePlatform.LinuxPlayer; } }
		public static SystemLanguage systemLanguage { get { return SystemLanguage.English; } }
		public static NetworkReachability internetReachability { get { return NetworkReachability.ReachableViaLocalAreaNetwork; } }
		public static int targetFrameRate { get; set; } = -1;
		/// <summary>
		/// A fixed identifier in this stub, whereas Unity gives the one set in the player settings.
		/// </summary>
		public static string bundleIdentifier { get { return "game"; } }

		/// <summary>
		/// Unity gives a fixed folder for each platform; here the folder comes from the environment
		/// variable or sits beside the program, and it is created on each read.
		/// </summary>
		public static string persistentDataPath
		{
			get
			{
				string path = Environment.GetEnvironmentVariable("UNITY_PERSISTENT_DATA_PATH");
				if (string.IsNullOrEmpty(path))
					path = Path.Combine(AppContext.BaseDirectory, "persistent");
				Directory.CreateDirectory(path);
				return path;
			}
		}

		public static void OpenURL(string url)
		{
			// Opens nothing: the address is only recorded and logged, whereas Unity hands it to
			// the system to open.
			EngineHost.OpenedUrls.Add(url);
			Debug.Log("OpenURL: " + url);
		}

		public static void Quit()
		{
			if (EngineHost.QuitRequested)
				return;
			EngineHost.QuitRequested = true;
			EngineHost.Quit();
		}

		/// <summary>
		/// Writes no file here, whereas Unity saves a picture of the screen under the given name.
		/// </summary>
		public static void CaptureScreenshot(string filename) { }

		public static void RegisterLogCallback(LogCallback handler) { s_logCallback = handler; }
	}

	public sealed class PlayerPrefs
	{
		static Dictionary<string, JsonElement> s_values;
		static readonly object s_lock = new object();

		static string FilePath { get { return Path.Combine(Application.persistentDataPath, "PlayerPrefs.json"); } }

		static Dictionary<string, JsonElement> Values
		{
			get
			{
				if (s_values == null)
				{
					s_values = new Dictionary<string, JsonElement>();
					string path = FilePath;
					if (File.Exists(path))
					{
						Dictionary<string, JsonElement> read = JsonSerializer.Deserialize<Dictionary<string, JsonElement>>(File.ReadAllText(path));
						if (read != null)
							s_values = read;
					}
				}
				return s_values;
			}
		}

		internal static void Unload()
		{
			lock (s_lock)
				s_values = null;
		}

		static void Put(string key, object value)
		{
			lock (s_lock)
				Values[key] = JsonSerializer.SerializeToElement(value);
		}

		static bool TryGet(string key, JsonValueKind kind, out JsonElement value)
		{
			lock (s_lock)
				return Values.TryGetValue(key, out value) && value.ValueKind == kind;
		}

		public static void SetInt(string key, int value) { Put(key, new[] { value }); }

		public static int GetInt(string key) { return GetInt(key, 0); }

		public static int GetInt(string key, int defaultValue)
		{
			JsonElement v;
			return TryGet(key, JsonValueKind.Array, out v) ? v[0].GetInt32() : defaultValue;
		}

		public static void SetFloat(string key, float value) { Put(key, value); }

		public static float GetFloat(string key, float defaultValue)
		{
			JsonElement v;
			return TryGet(key, JsonValueKind.Number, out v) ? v.GetSingle() : defaultValue;
		}

		public static void SetString(string key, string value) { Put(key, value ?? ""); }

		public static string GetString(string key) { return GetString(key, ""); }

		public static string GetString(string key, string defaultValue)
		{
			JsonElement v;
			return TryGet(key, JsonValueKind.String, out v) ? v.GetString() : defaultValue;
		}

		public static bool HasKey(string key)
		{
			lock (s_lock)
				return Values.ContainsKey(key);
		}

		public static void DeleteKey(string key)
		{
			lock (s_lock)
				Values.Remove(key);
		}

		public static void DeleteAll()
		{
			lock (s_lock)
				Values.Clear();
		}

		public static void Save()
		{
			lock (s_lock)
			{
				if (s_values == null)
					return;
				File.WriteAllText(FilePath, JsonSerializer.Serialize(s_values, new JsonSerializerOptions { WriteIndented = true }));
			}
		}
	}

	public class TextAsset : Object
	{
		internal byte[] m_bytes;

		public TextAsset() { m_bytes = new byte[0]; }

		public string text { get { return System.Text.Encoding.UTF8.GetString(m_bytes); } }

		public override string ToString() { return text; }
	}

	// Only text assets exist: the files under Resources beside the program, found by their path
	// without the extension.
	public sealed class Resources
	{
		static readonly Dictionary<string, TextAsset> s_loaded = new Dictionary<string, TextAsset>();

		static string Root { get { return Path.Combine(AppContext.BaseDirectory, "Resources"); } }

		static TextAsset LoadText(string path)
		{
			TextAsset asset;
			if (s_loaded.TryGetValue(path, out asset) && asset)
				return asset;
			string dir = Path.Combine(Root, Path.GetDirectoryName(path) ?? "");
			string name = Path.GetFileName(path);
			if (!Directory.Exists(dir))
				return null;
			string[] files = Directory.GetFiles(dir);
			Array.Sort(files, StringComparer.Ordinal);
			foreach (string file in files)
			{
				if (Path.GetFileNameWithoutExtension(file) != name)
					continue;
				asset = new TextAsset { m_bytes = File.ReadAllBytes(file) };
				asset.name = name;
				s_loaded[path] = asset;
				return asset;
			}
			return null;
		}

		public static Object Load(string path) { return Load(path, typeof(Object)); }

		public static Object Load(string path, Type systemTypeInstance)
		{
			Object placed;
			if (path != null && EngineHost.ResourceObjects.TryGetValue(path, out placed) && placed)
			{
				GameObject go = placed as GameObject;
				if (go && typeof(Component).IsAssignableFrom(systemTypeInstance))
					return go.GetComponent(systemTypeInstance);
				return systemTypeInstance.IsInstanceOfType(placed) ? placed : null;
			}
			if (path == null || !systemTypeInstance.IsAssignableFrom(typeof(TextAsset)))
				return null;
			return LoadText(path);
		}

		public static T Load<T>(string path) where T : Object { return (T)Load(path, typeof(T)); }

		/// <summary>
		/// Frees nothing in this stub, unlike Unity, which unloads the asset from memory.
		/// </summary>
		public static void UnloadAsset(Object assetToUnload) { }

		public static AsyncOperation UnloadUnusedAssets() { return new AsyncOperation { m_isDone = true, m_progress = 1f }; }
	}

	public sealed class Debug
	{
		static readonly object s_lock = new object();

		static void Write(LogType type, string message, string stackTrace)
		{
			lock (s_lock)
			{
				TextWriter w = type == LogType.Log ? Console.Out : Console.Error;
				w.WriteLine(type == LogType.Log ? message : type + ": " + message);
				if (type == LogType.Exception)
					w.WriteLine(stackTrace);
			}
			Application.LogCallback cb = Application.s_logCallback;
			if (cb != null)
				cb(message, stackTrace, type);
		}

		public static void Log(object message) { Write(LogType.Log, Text(message), ""); }
		public static void LogWarning(object message) { Write(LogType.Warning, Text(message), ""); }
		public static void LogError(object message) { Write(LogType.Error, Text(message), Environment.StackTrace); }

		public static void LogException(Exception exception)
		{
			Write(LogType.Exception, exception.GetType().Name + ": " + exception.Message, exception.StackTrace ?? "");
		}

		public static void LogException(Exception exception, Object context) { LogException(exception); }

		static string Text(object message) { return message == null ? "Null" : message.ToString(); }
	}
}
