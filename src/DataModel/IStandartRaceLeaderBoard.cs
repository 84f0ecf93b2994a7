using System;
using System.Collections.Generic;
using DataModel.DataSpace;

namespace DataModel
{
    /// <summary>
    /// The weekly tops of the standard race, per map.
    /// </summary>
    public interface IStandartRaceLeaderBoard
    {
        event Action<MapPrize> WeekFinishedEvent;

        IEnumerable<BestRaceResult> FriendsTop(MapId mapId);

        int PrizeFund(MapId mapId);

        int GetMyBestResult(MapId mapId);
    }
}
