/*
 * Ranks friends' best results on the current race map by points and pairs each with that friend's
 * garage info by Facebook id; OnGotFriends reads the model that Start stores, so Start must run
 * first.
 */
using System.Collections.Generic;
using System.Linq;
using DataModel;
using DataModel.DataSpace;
using UnityEngine;

public class FriendsTraffic : MonoBehaviour {

	private const int MIN_POINTS = 300;

	private IDataModel model;
	private IRace currentRace;

	Dictionary<string, FriendGarageInfo> resultsDictionary;
	BestRaceResult[] results;
    
	private void Start() {
		model = DataOwnerSample.DataModel;

		if (!FacebookController.Instance.IsLoginFinished) {
			// Without a finished login, results starts as an empty array rather than null.
			results = new BestRaceResult[] { };
		}
	}

	private void OnGotFriends(Result<FriendGarageInfo[]> result) {
		
		if (result.Failed) {
			return;
		}

		FriendGarageInfo[] friends = result.Value;

		IRaceManager raceManager = model.RaceManager;

		currentRace = raceManager.CurrentRace;

		results = raceManager.StandartRaceLeaderBoard
			.FriendsTop(currentRace.MapId)
			.Where((x) => {
				return x.Points > 0;
			})
			.OrderByDescending((x) => {
				return x.Points;
			})
			.ToArray();
        
		resultsDictionary = new Dictionary<string, FriendGarageInfo>();

		foreach (BestRaceResult raceResult in results) {

			FriendGarageInfo info = friends
				.FirstOrDefault((friend) => {
					return friend.FacebookId == raceResult.FacebookId;
				});

			if (info != null) {
				// Add throws if two results share a Facebook id, and results with no matching
				// friend get no entry.
				resultsDictionary.Add(raceResult.FacebookId, info);
			}
		}
	}
}
