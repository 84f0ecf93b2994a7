/*
 * On enable, picks a random tip key; integer Random.Range excludes range, so range 5 gives tip1 to
 * tip4.
 */
using UnityEngine;

public class PauseAdviceLocalizer : MonoBehaviour {

	public int range;
	public string key = "tip";


	private void OnEnable () {
		var lbl = GetComponent<UILocalize>();
		if (lbl != null) {
			lbl.key = key + Random.Range(1,range);
		}
	}
}
