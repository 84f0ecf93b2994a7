/*
 * On click, highlights this tab in its checkbox group and asks the leaderboard controller for the
 * country board, with a count of 30 and the stored country code.
 */
using DataModel.DataSpace;
using System;
using UnityEngine;

public class CountryTopsLoader : MonoBehaviour
{
	public MELeaderboardController globalTop;

	public TopsCheckbox rootChecks;

	public CountryTopsLoader()
	{
	}

	public void OnClick()
	{
		this.rootChecks.Index = base.GetComponent<TopCheckboxChecker>().index;
		this.globalTop.Load(30, MELeaderboardController.Type.Country, (MapId)255, AdMobPluginDemoScript.CountryCode, -1, null);
	}
}
