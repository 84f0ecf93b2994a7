using System;
using DataModel.DataSpace;
using UnityEngine;

/// <summary>
/// The leaderboard panel: loads a board from the server and lays out its rows, best first.
/// </summary>
public class MELeaderboardController : MonoBehaviourExt {

    /// <summary>
    /// The int values go into the server cache keys and are serialized in MEMapInfo.
    /// </summary>
    public enum Type {
        Global,
        Facebook,
        Country
    }

    /// <summary>
    /// Sorted, best first.
    /// </summary>
    public MELeaderInfo[] leadersInfo;
    public bool showStartButtonIfHaveFriends;

    public static MELeaderboardController GetCurrent() {
        throw new NotImplementedException();
    }

    /// <summary>
    /// Reloads the current board, forced.
    /// </summary>
    public static void Refresh() {
        throw new NotImplementedException();
    }

    public static void Reload() {
        throw new NotImplementedException();
    }

    /// <summary>
    /// count -1 loads all friends; bots may be null.
    /// </summary>
    public void Load(int count, Type type, MapId mapId, string countryCode, int offerId, MELeaderInfoBotsList.BotList bots) {
        throw new NotImplementedException();
    }

    public bool IsTimed() {
        throw new NotImplementedException();
    }

    /// <summary>
    /// The time left in the weekly tournament.
    /// </summary>
    public TimeSpan GetTime() {
        throw new NotImplementedException();
    }
}
