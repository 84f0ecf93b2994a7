/*
 * Leaderboard panel that switches between the login prompt and the logged-in view, loads the
 * leaderboard for the chosen race, and counts down to the end of a timed leaderboard. Show sets up
 * the labels and starts the countdown coroutine. When the countdown reaches zero it refreshes the
 * leaderboard, checks awards and restarts after 5 seconds. Update watches FacebookController and,
 * the first time the login is finished after Show, switches to the logged-in view and refreshes.
 */
using CodeStage.AntiCheat.ObscuredTypes;
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class ShowLoginOnLeaderboard : MonoBehaviour
{
    public GameObject notLoginedGO;
    public GameObject loginedGO;
    public GameObject loaderGO;
    
    public UILabel money;
    public UILabel timeLabel;
    public UILabel dayLabel;
    public GameObject dayObject;

    public MELeaderboardController leaderboard;

    private bool updateFinished;

    public RaceResultShowContainer raceResultsContainer;
    private int counter;
    private float timer;

    public void Show()
    {
        Show(StartRaceTrackOnClick.currentBots);
    }

    public void Show(MELeaderInfoBotsList.BotList bots)
    {
        if (!enabled)
            return;
        // Lets Update switch the view again once the login is finished.
        updateFinished = false;
        timeLabel.gameObject.SetActive(true);
        dayObject.SetActive(false);
        timeLabel.text = "--:--:--";
        if (raceResultsContainer != null)
            raceResultsContainer.Init();
        var isLogined = FB.IsLoggedIn;

        if (loginedGO != null)
            loginedGO.SetActive(isLogined);

        if (notLoginedGO != null)
            notLoginedGO.SetActive(!isLogined);

        // Without a data model the views are set, but no leaderboard is loaded and no countdown
        // runs.
        if (DataOwnerSample.DataModel == null)
            return;

        // The spaces in the format are literal group separators. For example, 5000 formats as " 5
        // 000", and Trim drops the leading space left by the empty first group.
        money.text = DataOwnerSample.DataModel.FacebookLoginPrize.ToString("### ### ##0").Trim();

        // Stopping first keeps repeated Show calls from running several countdowns at once.
        StopAllCoroutines();
        StartCoroutine(UpdateTime());

        int groupId = 30;

        if (StartRaceTrackOnClick.raceToStartLBType == MELeaderboardController.Type.Facebook)
            groupId = -1;

        leaderboard.showStartButtonIfHaveFriends = StartRaceTrackOnClick.raceToStartLBType == MELeaderboardController.Type.Facebook;
        leaderboard.Load(groupId, StartRaceTrackOnClick.raceToStartLBType, StartRaceTrackOnClick.raceToStartMapId, AdMobPluginDemoScript.CountryCode, StartRaceTrackOnClick.raceToStartOfferId, bots);
    }

    /// <summary>
    /// Stops the countdown and any pending restart.
    /// </summary>
    public void Hide()
    {
        StopAllCoroutines();
    }

    /// <summary>
    /// Restarts the countdown 5 seconds after it reached zero, with the counter reset.
    /// </summary>
    private IEnumerator UpdateTime_REPEAT()
    {
        yield return new WaitForSeconds(5);
        StartCoroutine(UpdateTime());
    }

    private IEnumerator UpdateTime()
    {
        // counter counts whole seconds since the countdown started and is subtracted from the
        // leaderboard's remaining time, which is read fresh each second.
        counter = 0;
        timer = 0;
        while (true)
        {

            timer += Time.deltaTime;
            // Subtracting 1 instead of zeroing keeps the leftover fraction, so the seconds don't
            // drift; for example, 1.03 becomes 0.03.
            if (timer >= 1f)
            {
                timer--;
                counter++;

                if (DataOwnerSample.DataModel != null && timeLabel != null && dayLabel != null && MELeaderboardController.GetCurrent().IsTimed())
                {

                    var span = MELeaderboardController.GetCurrent().GetTime();
                    // For example, 1 day 02:00:05 remaining with counter 5 gives 1.02:00:00, so
                    // the day object shows 1 and the clock label is hidden.
                    span = span.Subtract(new TimeSpan(0, 0, counter));
                    dayLabel.text = span.Days.ToString();
                    timeLabel.text = span.Hours.ToString("D2") + ":" + span.Minutes.ToString("D2") + ":" + span.Seconds.ToString("D2");
                    timeLabel.gameObject.SetActive(span.Days == 0);
                    dayObject.SetActive(span.Days > 0);

                    // The cast truncates, so a remaining time under one second counts as finished.
                    if ((int)span.TotalSeconds <= 0)
                    {
                        timeLabel.text = "--:--:--";
                        MELeaderboardController.Refresh();
                        ServerActions.ServerActions.AwardsCheck();
                        StartCoroutine(UpdateTime_REPEAT());
                        break;
                    }
                }
            }
            // Yielding any value resumes on the next frame.
            yield return false;
        }
    }

    private void Update()
    {
        // Acts once per Show: after the login is finished it forces the logged-in view and
        // refreshes the leaderboard.
        if (FacebookController.Instance == null || !FacebookController.Instance.IsLoginFinished || updateFinished)
            return;
        if (loginedGO != null)
            loginedGO.SetActive(true);

        if (notLoginedGO != null)
            notLoginedGO.SetActive(false);
        updateFinished = true;
        MELeaderboardController.Refresh();
    }
}
