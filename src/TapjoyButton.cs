/*
 * On click, shows the no-connection popup when ServerActions reports the device as offline.
 */
using UnityEngine;

public class TapjoyButton : MonoBehaviour {

	public void OnEnable() {
	}

	public void OnClick () {
		if (ServerActions.ServerActions.isOnline()) {
		} else {
			DataOwnerSample.ShowNoConnectionPopup();
		}
	}
}
