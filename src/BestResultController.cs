/*
 * Shows, during a race, the friend leaderboard entry just ahead of the player next to the player's
 * own live score, and moves to the next entry as the rating rises. Start takes the friend results
 * from the current leaderboard controller and points friendsAhead at the last entry. It then fills
 * both views and subscribes to the race's rating events. Each rating change runs UpdateNextResult
 * and then UpdateMyBestResult, so the player's place is computed from the updated friendsAhead.
 * When no friend is left ahead, the top view is removed from the grid once, and a car may be
 * generated for the first entry.
 */
using DataModel;
using System;
using System.Runtime.CompilerServices;
using UnityEngine;

public class BestResultController : MonoBehaviour
{
	public bool isStandalone;

	/// <summary>
	/// Index of the entry shown as the next one to beat, or -1 once the player has passed them all.
	/// The top view shows place friendsAhead + 1 and the player shows friendsAhead + 2. For
	/// example, with three entries it starts at 2, so the places shown are 3 and 4.
	/// </summary>
	private int friendsAhead;

	private MELeaderInfo[] friendsResult;

	private IRaceManager raceManager;

	[SerializeField]
	private MELeaderInfoUIItem topUserView;

	[SerializeField]
	private MELeaderInfoUIItem userView;

	private MELeaderInfo currentResult;

	public Grid grid;

	private bool isHidden;

	public BestResultController()
	{
	}

	[ContextMenu("Hide")]
	private void HideBest()
	{
		// The isHidden guard means the top view is removed from the grid only once.
		if (this.isHidden)
		{
			return;
		}
		if (this.topUserView != null)
		{
			// The grid is laid out again in the removal callback, once the item has been removed.
			this.grid.RemoveGridItem(this.topUserView.transform, (() => this.grid.UpdateGrid()));
		}
		this.isHidden = true;
	}

	private void OnDestroy()
	{
		// Start returns before subscribing when there is no current race, so unsubscribing is
		// skipped in that case too.
		if (this.raceManager != null && this.raceManager.CurrentRace != null)
		{
			this.raceManager.CurrentRace.RatingPointsChangedEvent -= new Action<int, int>(this.RaceOnRatingPointsChangedEvent);
			this.raceManager.CurrentRace.RatingPointsAbsoluteChangedEvent -= new Action<int, int, bool>(this.RaceOnRatingPointsChangedAbsoluteEvent);
		}
	}

	private void RaceOnRatingPointsChangedAbsoluteEvent(int rating, int diff, bool absolute)
	{
		// The absolute flag is ignored, and both events are handled the same way.
		this.RaceOnRatingPointsChangedEvent(rating, diff);
	}

	private void RaceOnRatingPointsChangedEvent(int rating, int diff)
	{
		this.currentResult.points = rating;
		// UpdateNextResult must run first so that UpdateMyBestResult shows the place from the new
		// friendsAhead.
		this.UpdateNextResult(rating);
		this.UpdateMyBestResult(rating);
	}

	private void Start()
	{
		if (this.topUserView != null)
		{
			this.topUserView.gameObject.SetActive(true);
		}
		this.raceManager = DataOwnerSample.DataModel.RaceManager;
		IRace currentRace = this.raceManager.CurrentRace;
		if (currentRace == null)
		{
			return;
		}
		this.friendsResult = MELeaderboardController.GetCurrent().leadersInfo;
		// A null list becomes an empty array, so the Length-based checks below still work and
		// friendsAhead becomes -1.
		if (this.friendsResult == null)
		{
			this.friendsResult = new MELeaderInfo[0];
		}
		this.currentResult = new MELeaderInfo(true);
		this.currentResult.points = currentRace.RaitingPoints;
		this.friendsAhead = (int)this.friendsResult.Length - 1;
		// This check fails only for an empty list, where friendsAhead is -1.
		if (this.friendsAhead >= 0 && this.friendsAhead < (int)this.friendsResult.Length)
		{
			this.UpdateView(this.topUserView, this.friendsResult[this.friendsAhead], this.friendsAhead + 1);
		}
		// The start value of friendsAhead ignores the player's points. This call moves it past
		// entries the starting rating already beats, before the player view gets its place.
		this.UpdateNextResult(this.currentResult.points);
		this.UpdateView(this.userView, this.currentResult, this.friendsAhead + 2);
		currentRace.RatingPointsChangedEvent += new Action<int, int>(this.RaceOnRatingPointsChangedEvent);
		currentRace.RatingPointsAbsoluteChangedEvent += new Action<int, int, bool>(this.RaceOnRatingPointsChangedAbsoluteEvent);
		// Cars are pre-generated for every entry not flagged as the player.
		MELeaderInfo[] mELeaderInfoArray = this.friendsResult;
		for (int i = 0; i < (int)mELeaderInfoArray.Length; i++)
		{
			MELeaderInfo mELeaderInfo = mELeaderInfoArray[i];
			if (!mELeaderInfo.isMe)
			{
				PlayerCarManager.PreGenerateCar(mELeaderInfo);
			}
		}
	}

	private void UpdateMyBestResult(int score)
	{
		this.currentResult.points = score;
		this.userView.UpdateInfo(this.currentResult, this.friendsAhead + 2, true);
		// Runs once when no friend is left ahead, because HideBest sets isHidden. It never runs in
		// standalone mode.
		if (this.friendsAhead < 0 && !this.isHidden && !this.isStandalone)
		{
			this.HideBest();
			// Index 0 is where the downward walk in UpdateNextResult ends. A car is generated for
			// it only if it is not the player and has positive points.
			if (this.friendsAhead < 0 && (int)this.friendsResult.Length > 0 && !this.friendsResult[0].isMe && this.friendsResult[0].points > 0)
			{
				PlayerCarManager.GenerateCar(this.friendsResult[0]);
			}
		}
	}

	private void UpdateNextResult(int score)
	{
		// In standalone mode friendsAhead never moves, so the top view keeps its first entry.
		if (this.friendsAhead < 0 || this.isStandalone)
		{
			return;
		}
		int num = this.friendsAhead;
		// The walk goes from the current index toward 0 while entries have fewer points than the
		// score, so it expects the entries to be ordered from most to fewest points. For example,
		// with points 500, 300, 100, friendsAhead 2 and score 350, it passes indexes 2 and 1 and
		// stops at 0.
		while (this.friendsAhead >= 0 && this.friendsResult[this.friendsAhead].points < score)
		{
			this.friendsAhead--;
		}
		// Nothing changes if no entry was passed. If every entry was passed, the top view is left
		// for UpdateMyBestResult to hide.
		if (num == this.friendsAhead || this.friendsAhead < 0)
		{
			return;
		}
		this.UpdateView(this.topUserView, this.friendsResult[this.friendsAhead], this.friendsAhead + 1);
		// A car is generated only for the entry at the old index (num), even if several entries
		// were passed in one jump.
		if (!this.friendsResult[num].isMe && this.friendsResult[num].points > 0)
		{
			PlayerCarManager.GenerateCar(this.friendsResult[num]);
		}
	}

	private void UpdateView(MELeaderInfoUIItem view, MELeaderInfo result, int index)
	{
		// A null view is skipped, so an unassigned serialized view does not stop the updates.
		if (view != null)
		{
			// The board type and map id come from static fields on StartRaceTrackOnClick, not from
			// this component.
			view.Init(StartRaceTrackOnClick.raceToStartLBType, StartRaceTrackOnClick.raceToStartMapId, result, index, false);
		}
	}
}
