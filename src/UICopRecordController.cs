/*
 * Singleton that shows a blinking screen icon. Show activates the icon, turns music off and, if
 * music had been on, loops the rewind clip. It also tweens the icon's alpha between 0.5 and 1,
 * reflected and repeating until removed. Hide, which also runs in Start, stops the tweens and
 * audio.
 */
using UnityEngine;


using ME;

public class UICopRecordController : MonoBehaviour {
	
	public static UICopRecordController instance { get; private set; }

	public UITexture screenIcon;
	
	public float blinkInterval = 1.0f;
	public float blinkDuration = 1.0f;
	
	public Tweener tweener;
	
	/// <summary>
	/// Captured when the effect starts. Hide turns music back on only if it was on then, so a Hide
	/// with no prior Show leaves music untouched.
	/// </summary>
	bool isMusicEnabled;
	
	void Awake() {
		instance = this;
	}
	
	void Start () {
		Hide();
	}
	
	void IconEffect() {
		isMusicEnabled = SoundManager.GetInstance().enableMusic;
		SoundManager.GetInstance().TurnMusic(false);
		if(isMusicEnabled) {
			audio.clip = SoundEffectsManager.GetAudioClip(SoundEffectsManager.SoundType.Rewind);
			audio.loop = true;
			audio.Play();
		}
		
		tweener.removeTweens(this);
		
		tweener.addTween(screenIcon, blinkDuration, 0.5f, 1.0f).
			tag(this).
				reflect().
					repeat().
						onUpdate((UITexture obj, float value) => {
							screenIcon.alpha = value;
						});
	}
	
	
	public void Show() {
		screenIcon.gameObject.SetActive(true);
		IconEffect();
	}
	
	public void Hide() {
		tweener.removeTweens(this);
		
		screenIcon.gameObject.SetActive(false);
		
		audio.Stop();
		if(isMusicEnabled) {
			SoundManager.GetInstance().TurnMusic(true);
		}
	}
}
