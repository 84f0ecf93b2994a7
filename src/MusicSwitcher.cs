/*
 * Keeps a UISwitcher in step with the music setting, applying and storing every change through
 * MusicOn.
 */
using UnityEngine;

public class MusicSwitcher : MonoBehaviour 
{
	bool musicOn = true;
	
	void Awake()
	{
		swithcer.OnChanged += delegate(UISwitcher self) {
			MusicOn = swithcer.State;
		};
	}
	
	void OnEnable()
	{
		musicOn = SoundManager.GetInstance().enableMusic;
		
		swithcer.StartState = musicOn;
	}
	
	public UISwitcher swithcer = null;
	
	void OnClick()
	{
		// A click flips the switcher itself only when no tap is assigned.
		if (swithcer.tap == null)
			swithcer.State = !swithcer.State;
	}
	
	public bool MusicOn 
	{
		set 
		{
			musicOn = value;
			SoundManager.GetInstance().TurnMusic(musicOn);
			CheatToolkit.SetString("MUSIC_ON",musicOn.ToString());
		}
		get 
		{
			return musicOn;
		}
	}
	
}
