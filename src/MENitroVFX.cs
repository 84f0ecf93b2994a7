/*
 * Switches between a red and a blue particle effect from NitroButton.nitroValue while active.
 * Control goes through a static instance that Awake sets, so Awake must run before SetActive or
 * SetInactive are called.
 */
using UnityEngine;

public class MENitroVFX : MonoBehaviour {
	
	public ParticleSystem blue = null;
	public ParticleSystem red = null;
	
	private bool isActive = false;
	
	private static MENitroVFX instance;
	
	public void Awake(){
		instance = this;
	}
	
	public static void SetActive(){
		instance.SetState(true);
	}
	
	public static void SetInactive(){
		instance.SetState(false);
	}

	private void SetState(bool state){
		isActive = state;
		if(isActive){
			// Calling Update here starts the right effect in the same frame.
			Update();
		}else{
			red.Stop();
			blue.Stop();
			blue.gameObject.SetActive(false);
			red.gameObject.SetActive(false);
		}
	}
	
	public void Update(){
		if(isActive){
            float nitroValue = NitroButton.nitroValue;

            // At 0.8 or above the red effect plays; at 0.79 the blue effect plays.
            if (nitroValue >= 0.8f)
            {
				blue.Stop();
				red.gameObject.SetActive(true);
				blue.gameObject.SetActive(false);
				red.Play();
			}else{
				red.Stop();
				blue.gameObject.SetActive(true);
				red.gameObject.SetActive(false);
				blue.Play();
			}
		}
	}
	
}
