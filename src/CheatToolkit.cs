using UnityEngine;
using CodeStage.AntiCheat.ObscuredTypes;

/// <summary>
/// The game's saved settings: every key goes through the obscured prefs, so the stored values are
/// not plain text.
/// </summary>
public static class CheatToolkit
{
	/// <summary>
	/// Set at start-up (fps60Starter) to keep the saved values to this device: a value written on
	/// another device reads as the caller's default.
	/// </summary>
	public static bool lockedToDevice = false;

	static string Key(string key)
	{
		return lockedToDevice ? SystemInfo.deviceUniqueIdentifier + key : key;
	}

	public static int GetInt(string key, int defaultValue)
	{
		return ObscuredPrefs.GetInt(Key(key), defaultValue);
	}

	public static void SetInt(string key, int value)
	{
		ObscuredPrefs.SetInt(Key(key), value);
	}

	public static string GetString(string key, string defaultValue)
	{
		return ObscuredPrefs.GetString(Key(key), defaultValue);
	}

	public static void SetString(string key, string value)
	{
		ObscuredPrefs.SetString(Key(key), value);
	}

	public static bool HasKey(string key)
	{
		return ObscuredPrefs.HasKey(Key(key));
	}

	public static void DeleteKey(string key)
	{
		ObscuredPrefs.DeleteKey(Key(key));
	}

	public static void Save()
	{
		PlayerPrefs.Save();
	}
}
