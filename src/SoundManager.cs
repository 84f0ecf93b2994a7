using System;
using UnityEngine;

/// <summary>
/// The sound settings (music, effects) and the saved Facebook id, kept across scenes.
/// </summary>
public class SoundManager : MonoBehaviour
{
	public class SettingsData
	{
		public bool SFXOn = true;
		public string FacebookId;
	}

	private static SoundManager instance;

	public bool enableSFX = true;
	public bool enableMusic = true;
	public SettingsData Settings = new SettingsData();

	public static SoundManager GetInstance()
	{
		if (instance == null)
		{
			GameObject go = new GameObject("SoundManager");
			DontDestroyOnLoad(go);
			instance = go.AddComponent<SoundManager>();
		}
		return instance;
	}

	public void TurnFX(bool on)
	{
		throw new NotImplementedException();
	}

	public void TurnMusic(bool on)
	{
		throw new NotImplementedException();
	}

	public static void SetVolumeSFX(float volume)
	{
		throw new NotImplementedException();
	}

	public static void SetVolumeMusic(float volume)
	{
		throw new NotImplementedException();
	}

	public static void MuteMusic(bool mute)
	{
		throw new NotImplementedException();
	}
}
