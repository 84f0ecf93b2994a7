using UnityEngine;

/// <summary>
/// A click shows the no-connection popup only when the "gift" preference equals 1.
/// </summary>
public class TapJoyShowOffer : MonoBehaviour
{
	void OnClick()
	{
		if (PlayerPrefs.GetInt("gift") == 1)
		{
			DataOwnerSample.ShowNoConnectionPopup();
		}
	}
}
