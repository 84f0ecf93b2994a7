/*
 * When a login button is assigned, subscribes to SocialLeaderboards.LoginedEvent and unsubscribes
 * on destroy. The handler does nothing with the login state it receives.
 */
using System;
using UnityEngine;

public class OptionsSocialLeaderboards : MonoBehaviour
{
	[SerializeField]
	private GameObject loginButton;

	public OptionsSocialLeaderboards()
	{
	}

	private void OnDestroy()
	{
		SocialLeaderboards.LoginedEvent -= new Action<bool>(this.OnLogined);
	}

	private void OnLogined(bool isLogined)
	{
	}

	private void Start()
	{
		if (this.loginButton == null)
		{
			return;
		}
		SocialLeaderboards.LoginedEvent += new Action<bool>(this.OnLogined);
	}
}
