/*
 * On each enable, opens the leaderboard for the map about to be raced and, when a
 * ShowLoginOnLeaderboard component exists, redisplays it with a bot list.
 */
using UnityEngine;

public class showCurrentLeaderboard : MonoBehaviour {

    public LeaderboardUserController leaderboard;

    public void OnEnable()
    {
        leaderboard.Open(StartRaceTrackOnClick.raceToStartMapId, null);

        var leaderInfo = leaderboard.GetComponent<ShowLoginOnLeaderboard>();
        if (leaderInfo != null)
        {
            var checker = leaderInfo.GetComponent<MELeaderInfoBotsCompleteCheck>();
            var list = StartRaceTrackOnClick.currentBots;
            // When a checker exists, its refreshed bots for this map replace
            // StartRaceTrackOnClick.currentBots.
            if (checker != null)
            {
                checker.Check();
                list = checker.bots.GetList(StartRaceTrackOnClick.raceToStartMapId);
            }

            leaderInfo.Hide();
            leaderInfo.Show(list);
        }
    }
}
