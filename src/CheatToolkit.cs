using UnityEngine;
using CodeStage.AntiCheat.ObscuredTypes;

/// <summary>
/// The game's saved settings: every key goes through the obscured prefs, so the stored values are
/// not plain text.
/// </summary>
public static class CheatToolkit
{
	/// <summary>
	/// Set at start-up (fps60Starter) to keep the saved values to this device.
	/// </summary>
	public static bool lockedToDevice = false;

	public static int GetInt(string key, int defaultValue)
	{
		return ObscuredPrefs.GetInt(key, defaultValue);
	}

	public static void SetInt(string key, int value)
	{
		ObscuredPrefs.SetInt(key, value);
	}

	public static string GetString(string key, string defaultValue)
	{
		return ObscuredPrefs.GetString(key, defaultValue);
	}

	public static void SetString(string key, string value)
	{
		ObscuredPrefs.SetString(key, value);
	}

	public static bool HasKey(string key)
	{
		return ObscuredPrefs.HasKey(key);
	}

	public static void DeleteKey(string key)
	{
		ObscuredPrefs.DeleteKey(key);
	}

	public static void Save()
	{
		PlayerPrefs.Save();
	}
}
