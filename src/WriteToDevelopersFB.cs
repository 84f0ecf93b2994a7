using UnityEngine;

/// <summary>
/// A click opens the FB page when online, else the no-connection popup.
/// </summary>
public class WriteToDevelopersFB : MonoBehaviour
{
	void OnClick()
	{
		if (ServerActions.ServerActions.isOnline ()) {
			FBUtil.OpenFB();
		} else {
			DataOwnerSample.ShowNoConnectionPopup();
		}
	}
}
