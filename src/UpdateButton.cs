using UnityEngine;

/// <summary>
/// A click opens ApplicationUtils.UpdateURL through Unity's Application.OpenURL.
/// </summary>
public class UpdateButton : MonoBehaviour
{	
	void OnClick()
	{		
		Application.OpenURL(ApplicationUtils.UpdateURL);
	}
}
