/*
 * On click, highlights this tab and asks the leaderboard controller for the global board with a
 * count of 30. GlobalTopSetup.ShowWindowMessage calls this handler.
 */
using DataModel.DataSpace;
using System;
using UnityEngine;

public class WorldTopsLoader : MonoBehaviour
{
	public MELeaderboardController globalTop;

	public TopsCheckbox rootChecks;

	public WorldTopsLoader()
	{
	}

	public void OnClick()
	{
		this.rootChecks.Index = base.GetComponent<TopCheckboxChecker>().index;
		this.globalTop.Load(30, MELeaderboardController.Type.Global, (MapId)255, AdMobPluginDemoScript.CountryCode, -1, null);
	}
}
