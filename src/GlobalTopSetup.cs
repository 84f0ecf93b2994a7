/*
 * Shows the current country code in a localized label and updates it through CountryChangedEvent.
 * Setup subscribes, applies the current code and, if no code is known yet, calls Start on the
 * AdMobPluginDemoScript instance. ShowWindowMessage forwards to the world tops button's click.
 */
using System;
using UnityEngine;

public class GlobalTopSetup : MonoBehaviour
{
	public WorldTopsLoader worldButton;

	public UILabel countryLabel;

	public GlobalTopSetup()
	{
	}

	private void OnDestroy()
	{
		AdMobPluginDemoScript.CountryChangedEvent -= new Action<string>(this.SetCountry);
	}

	private void SetCountry(string country)
	{
		// A null code hides the label; a later non-null code shows it again.
		if (country == null)
		{
			this.countryLabel.gameObject.SetActive(false);
			return;
		}
		this.countryLabel.gameObject.SetActive(true);
		// For example, code "DE" gives the localized "globalCountry" text followed by " (DE)".
		this.countryLabel.text = string.Format("{0} ({1})", Localization.Localize("globalCountry"), country);
	}

	private void Setup()
	{
		AdMobPluginDemoScript.CountryChangedEvent += new Action<string>(this.SetCountry);
		string countryCode = AdMobPluginDemoScript.CountryCode;
		this.SetCountry(countryCode);
		if (countryCode == null)
		{
			AdMobPluginDemoScript.Instance.Start();
		}
	}

	public void ShowWindowMessage()
	{
		this.worldButton.OnClick();
	}

	private void Start()
	{
		this.Setup();
	}
}
