/*
 * Shows an on or off marker for a setting kept in PlayerPrefs. It restores the setting on enable
 * and saves it on every change; clicks flip it through Toggle, which calls SetOn or SetOff.
 */
using UnityEngine;

public class MEControlOnOff : MonoBehaviour {

	public GameObject on;
	public GameObject off;

	public string playerPrefsKey;

	private bool isOn;

	public void OnEnable () {
		
		OnChange(PlayerPrefs.GetInt(playerPrefsKey, 0));
	}

	public void OnClick () {
		
		Toggle();
	}

	public void Toggle () {
		
		isOn = !isOn;

		if (isOn) {
			SetOn();
		} else {
			SetOff();
		}
	}

	public void SetOn () {
		
		OnChange(1);
	}

	public void SetOff () {
		
		OnChange(0);
	}

	public void OnChange (int value) {

		// Any nonzero value counts as on and is saved as 1, so the stored value stays 0 or 1.
		if (value == 0) {
			
			on.SetActive(false);
			off.SetActive(true);

			isOn = false;

			PlayerPrefs.SetInt(playerPrefsKey, 0);
		} else {
			
			on.SetActive(true);
			off.SetActive(false);

			isOn = true;

			PlayerPrefs.SetInt(playerPrefsKey, 1);
		}
	}
}
