/*
 * Ties a UISlider to a two-way choice stored in PlayerPrefs. On enable it restores the saved 0 or
 * 1, and each slider change shows one marker and saves the choice.
 */
using UnityEngine;

public class MEControlLeftRight : MonoBehaviour {

	public GameObject leftSelected;
	public GameObject rightSelected;

	public string playerPrefsKey;

	public void OnEnable () {

		GetComponent<UISlider>().Set(PlayerPrefs.GetInt(playerPrefsKey, 0), true);
	}

	public void OnChange (float value) {
		
		// Values below 0.5 count as left and save 0. Values of 0.5 and above count as right and
		// save 1.
		if (value < 0.5f) {
			leftSelected.SetActive(true);
			rightSelected.SetActive(false);

			PlayerPrefs.SetInt(playerPrefsKey, 0);
		} else {
			leftSelected.SetActive(false);
			rightSelected.SetActive(true);

			PlayerPrefs.SetInt(playerPrefsKey, 1);
		}
	}
}
