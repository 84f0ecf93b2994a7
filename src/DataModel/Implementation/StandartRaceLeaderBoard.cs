using System;
using System.Collections.Generic;
using DataModel.DataSpace;

namespace DataModel.Implementation
{
    /// <summary>
    /// The weekly tops of the standard race (ServerActions.RefreshStandartRaceTop).
    /// </summary>
    internal sealed class StandartRaceLeaderBoard : IStandartRaceLeaderBoard
    {
        public event Action<MapPrize> WeekFinishedEvent;

        public IEnumerable<BestRaceResult> FriendsTop(MapId mapId)
        {
            throw new NotImplementedException();
        }

        public int PrizeFund(MapId mapId)
        {
            throw new NotImplementedException();
        }

        public int GetMyBestResult(MapId mapId)
        {
            throw new NotImplementedException();
        }
    }
}
