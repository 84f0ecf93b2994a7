/*
 * Singleton rewind effect that shows an overlay and an icon. It mutes music, loops the rewind clip
 * when music had been on, and pulses the icon's alpha between 0.5 and 1 until hidden. Hide, also
 * run from Start, stops all tweens tagged with this component, hides both textures, stops audio
 * and restores music if it was on at Show.
 */
using UnityEngine;


using ME;

[RequireComponent (typeof(AudioSource))]
public class UIRewindController : MonoBehaviourExt {
	
	public static UIRewindController instance { get; private set; } 
	
	public UITexture screenOverlay;
	public UITexture screenIcon;
	
	public float blinkInterval = 1.0f;
	public float blinkDuration = 1.0f;

	public Tweener tweener;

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
		
		// Scrolls the overlay texture vertically by moving the uvRect y offset from 0 to -20 over
		// 2 s. It then runs back, repeating so the scan-line motion loops.
		tweener.addTween(screenOverlay, 2.0f, 0.0f, -20.0f).
			tag(this).
			reflect().
			repeat().
			onUpdate((UITexture obj, float value) => {
			screenOverlay.uvRect = new Rect(0, value, 1, 1);
		});
	}
	

	public void Show() {
		screenOverlay.gameObject.SetActive(true);
		screenIcon.gameObject.SetActive(true);
		IconEffect();
	}
	
	public void Hide() {
		tweener.removeTweens(this);

		screenOverlay.gameObject.SetActive(false);
		screenIcon.gameObject.SetActive(false);

		audio.Stop();
		if(isMusicEnabled) {
			SoundManager.GetInstance().TurnMusic(true);
		}
	}
}
