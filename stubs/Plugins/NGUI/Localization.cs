// Stand-in for NGUI's Localization: the strings of the current language, read from a TextAsset
// named after the language (from the languages list or Resources) in "key = value" lines.
// A key with no value comes back as the key itself.
using System.Collections.Generic;
using UnityEngine;

public class Localization : MonoBehaviour
{
	static Localization mInstance;

	/// <summary>
	/// The scene's Localization, created on first use when there is none.
	/// </summary>
	public static Localization instance
	{
		get
		{
			if (mInstance == null)
			{
				mInstance = Object.FindObjectOfType(typeof(Localization)) as Localization;

				if (mInstance == null)
				{
					GameObject go = new GameObject("_Localization");
					DontDestroyOnLoad(go);
					mInstance = go.AddComponent<Localization>();
				}
			}
			return mInstance;
		}
	}

	public string startingLanguage = "English";
	public TextAsset[] languages;

	Dictionary<string, string> mDictionary = new Dictionary<string, string>();
	string mLanguage;

	/// <summary>
	/// Setting it loads that language (the choice is kept in PlayerPrefs "Language") and sends
	/// "OnLocalize" to every UI. With no file of that name the language is set with no strings.
	/// </summary>
	public string currentLanguage
	{
		get { return mLanguage; }
		set
		{
			if (mLanguage == value) return;

			TextAsset asset = null;
			if (!string.IsNullOrEmpty(value))
			{
				if (languages != null)
				{
					foreach (TextAsset lang in languages)
					{
						if (lang != null && lang.name == value) asset = lang;
					}
				}
				if (asset == null) asset = Resources.Load(value, typeof(TextAsset)) as TextAsset;
			}

			mLanguage = value;
			mDictionary = (asset != null) ? ReadDictionary(asset.text) : new Dictionary<string, string>();
			PlayerPrefs.SetString("Language", mLanguage);
			UIRoot.Broadcast("OnLocalize", this);
		}
	}

	void Awake()
	{
		if (mInstance == null || mInstance == this)
		{
			mInstance = this;
			DontDestroyOnLoad(gameObject);

			string lang = PlayerPrefs.GetString("Language", startingLanguage);
			if (string.IsNullOrEmpty(lang) && languages != null && languages.Length > 0 && languages[0] != null)
			{
				lang = languages[0].name;
			}
			currentLanguage = lang;
		}
		else
		{
			Destroy(gameObject);
		}
	}

	void OnDestroy()
	{
		if (mInstance == this) mInstance = null;
	}

	public string Get(string key)
	{
		string val;
		return (key != null && mDictionary.TryGetValue(key, out val)) ? val : key;
	}

	public static string Localize(string key)
	{
		return (instance != null) ? instance.Get(key) : key;
	}

	/// <summary>
	/// The game's variant: defaultValue when the current language has no such key.
	/// </summary>
	public static string Localize(string key, string defaultValue)
	{
		string val;
		if (instance != null && key != null && instance.mDictionary.TryGetValue(key, out val)) return val;
		return defaultValue;
	}

	/// <summary>
	/// "key = value" per line; empty lines and lines starting with "//" are skipped, and "\n" in a
	/// value stands for a line break.
	/// </summary>
	static Dictionary<string, string> ReadDictionary(string text)
	{
		Dictionary<string, string> dict = new Dictionary<string, string>();
		if (text == null) return dict;

		foreach (string raw in text.Split('\n'))
		{
			string line = raw.TrimEnd('\r');
			if (line.Length == 0 || line.StartsWith("//")) continue;

			int eq = line.IndexOf('=');
			if (eq < 0) continue;

			string key = line.Substring(0, eq).Trim();
			string val = line.Substring(eq + 1).Trim().Replace("\\n", "\n");
			if (key.Length > 0) dict[key] = val;
		}
		return dict;
	}
}
