using System;
using DataModel.DataSpace;
using UnityEngine;

/// <summary>
/// One row of a leaderboard.
/// </summary>
public class MELeaderInfoUIItem : MonoBehaviourExt {

    public void Init(MELeaderboardController.Type type, MapId mapId, MELeaderInfo info, int place, bool highlight) {
        throw new NotImplementedException();
    }

    public void UpdateInfo(MELeaderInfo info, int place, bool animate) {
        throw new NotImplementedException();
    }
}
