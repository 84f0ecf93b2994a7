/*
 * On click, highlights this tab in its checkbox group and asks the leaderboard controller for the
 * Facebook board, passing -1 where the other tabs pass 30.
 */
using DataModel.DataSpace;
using System;
using UnityEngine;

public class FriendsTopsLoader : MonoBehaviour
{
	public MELeaderboardController globalTop;

	public TopsCheckbox rootChecks;

	public FriendsTopsLoader()
	{
	}

	public void OnClick()
	{
		this.rootChecks.Index = base.GetComponent<TopCheckboxChecker>().index;
		this.globalTop.Load(-1, MELeaderboardController.Type.Facebook, (MapId)255, AdMobPluginDemoScript.CountryCode, -1, null);
	}
}
