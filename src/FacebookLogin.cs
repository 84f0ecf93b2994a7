/*
 * Starts a Facebook login without photo permission when its object receives an OnClick message.
 */
using UnityEngine;

public class FacebookLogin : MonoBehaviour
{
	void OnClick()
	{
		FacebookController.Instance.ForceLogin(false, null);
	}
}
