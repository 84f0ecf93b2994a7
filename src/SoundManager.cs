using UnityEngine;

/// <summary>
/// The sound settings (music, effects) and the saved Facebook id, kept across scenes.
/// </summary>
public class SoundManager : MonoBehaviour
{
	public class SettingsData
	{
		public bool SFXOn = true;

		// Kept across starts; null (Logout) clears it.
		public string FacebookId
		{
			get { return CheatToolkit.GetString("FACEBOOK_ID", null); }
			set
			{
				if (value == null)
					CheatToolkit.DeleteKey("FACEBOOK_ID");
				else
					CheatToolkit.SetString("FACEBOOK_ID", value);
			}
		}
	}

	private static SoundManager instance;

	public bool enableSFX = true;
	public bool enableMusic = true;
	public SettingsData Settings = new SettingsData();
	public float volumeSFX = 1f;
	public float volumeMusic = 1f;

	public static SoundManager GetInstance()
	{
		if (instance == null)
			instance = FindObjectOfType<SoundManager>();
		if (instance == null)
		{
			GameObject go = new GameObject("SoundManager");
			DontDestroyOnLoad(go);
			instance = go.AddComponent<SoundManager>();
		}
		return instance;
	}

	/// <summary>
	/// The switch in the options: saved under FX_ON, which SoundManagerStartParams reads at start.
	/// </summary>
	public void TurnFX(bool on)
	{
		enableSFX = on;
		Settings.SFXOn = on;
		// After a start with effects off their volume is 0: switched on, they play at the start-up
		// volume that SoundManagerStartParams gives.
		if (on && volumeSFX == 0f)
			volumeSFX = 0.4f;
		CheatToolkit.SetString("FX_ON", on.ToString());
	}

	/// <summary>
	/// Not saved: the rewind and record screens turn the music off for a while. MusicSwitcher saves
	/// the player's choice.
	/// </summary>
	public void TurnMusic(bool on)
	{
		enableMusic = on;
		ApplyMusic();
	}

	public static void SetVolumeSFX(float volume)
	{
		SoundManager manager = GetInstance();
		manager.volumeSFX = volume;
		manager.enableSFX = volume > 0f;
		manager.Settings.SFXOn = manager.enableSFX;
	}

	public static void SetVolumeMusic(float volume)
	{
		SoundManager manager = GetInstance();
		manager.volumeMusic = volume;
		manager.ApplyMusic();
	}

	public static void MuteMusic(bool mute)
	{
		SoundManager manager = GetInstance();
		manager.enableMusic = !mute;
		manager.ApplyMusic();
	}

	/// <summary>
	/// The soundtrack plays from an audio source on the manager's object, when the scene gives it one.
	/// </summary>
	private void ApplyMusic()
	{
		AudioSource music = GetComponent<AudioSource>();
		if (music == null)
			return;
		music.mute = !enableMusic;
		music.volume = volumeMusic;
	}
}
