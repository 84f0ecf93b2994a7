using UnityEngine;

/// <summary>
/// A click opens the FB page unless the language is Russian and the player isn't logged into FB.
/// </summary>
public class WriteToDevelopers : MonoBehaviour
{
	void OnClick()
	{
		if ( !Localization.instance.currentLanguage.Equals ("Russian") || FB.IsLoggedIn ) {		
			FBUtil.OpenFB();		
		} else {		
			FBUtil.OpenVK();
		}
	}
}
