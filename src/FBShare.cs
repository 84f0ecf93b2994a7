/*
 * Shares a race result to Facebook. A click first forces a login if needed, then builds a
 * localized caption and text for a free-ride or campaign result and shares them. The success
 * callback grants one gold only on the first share of the current server date, records that date
 * and hides root. OnEnable hides the gold reward container when a share is already recorded for
 * today.
 */
using CodeStage.AntiCheat.ObscuredTypes;
using DataModel;
using DataModel.DataSpace;
using Facebook;
using ServerActions;
using UnityEngine;

public class FBShare : MonoBehaviourExt
{
    public GameObject root;

    public GameObject shareGoldContainer;

    /// <summary>
    /// Cached in OnEnable and set true after a successful share, so a second share in the same
    /// session grants no gold.
    /// </summary>
    bool userSharedToday;
  
    public void OnEnable()
    {
        userSharedToday = UserSharedToday();

        if (userSharedToday && shareGoldContainer && shareGoldContainer != null)
        {
            shareGoldContainer.SetActive(false);
        }
    }

    public void OnClick()
    {
        if (!FB.IsLoggedIn)
        {
            // user must be logged in to share result
            FacebookController.Instance.ForceLogin(false, () => { OnClick(); });
            return;
        }

        // If the mission type is neither FreeRide nor Campaign, both strings stay empty and the
        // tracking action stays null, but the share is still attempted.
        var shareCaption = string.Empty;
        var shareText = string.Empty;
        // action to track social connection for success share
        System.Action<string> successShareTrackAction = null;

        // free ride share
        if (MEMissions.type == MEMissions.Type.FreeRide)
        {
            MERaceResult race = MERaceResult.LoadFromPrefs(StartRaceTrackOnClick.raceToStartMapId);

            shareCaption = Localization.Localize("ShareFreeRideCaption");
            shareText = string.Format(Localization.Localize("ShareFreeRideText"), race.totalPoints,
                Localization.Localize(DataOwnerSample.DataModel.Garage.CurrentCar.CarId.ToString()));
            successShareTrackAction = MEStatistic.Social.ShareFreeRideToFB;
        }
        // campaign share
        if (MEMissions.type == MEMissions.Type.Campaign)
        {
            shareCaption = Localization.Localize("ShareMissionCompletedCaption");
            shareText = string.Format(Localization.Localize("ShareMissionCompletedText"),
                MEMissions.currentMission.id,
                Localization.Localize("ComplexityLevel" + MEMissions.currentComplexityLevel),
                Localization.Localize(StartRaceTrackOnClick.raceToStartMapId.ToString().ToLower() + "Name"));
            successShareTrackAction = MEStatistic.Social.ShareCampaignToFB;
        }

        // The server-supplied date, not the device clock, decides what counts as today.
        FBUtil.ShareRaceResults(shareCaption, shareText, () => 
        {
            // add gold only first time
            if (!userSharedToday)
            {
                DataOwnerSample.DataModel.Account.AddGold(1); //give bonus		
            }

            CheatToolkit.SetString("MESystem.dateShared", ServerActions.ServerActions.date);
            userSharedToday = true;

            // hide fb sharing button after first sharing
            if (root && root != null)
            {
                root.SetActive(false);
            }
        }, successShareTrackAction);
    }

    /// <summary>
    /// Compares the stored share date with the server date. An empty server date reports true, so
    /// the gold container is hidden and no gold is granted until the date is known.
    /// </summary>
    bool UserSharedToday()
    {
        if (string.IsNullOrEmpty(ServerActions.ServerActions.date))
        {
            return true;
        }

        var dateWhenShared = CheatToolkit.GetString("MESystem.dateShared", string.Empty);
        if (dateWhenShared != ServerActions.ServerActions.date) // new day
        {
            return false;
        }

        // already shared today
        return true;
    }
}
