using System;
using DataModel.DataSpace;

namespace DataModel
{
    /// <summary>
    /// Starts and stops races and keeps their results and leaderboards.
    /// </summary>
    public interface IRaceManager
    {
        /// <summary>
        /// The race under way, or null.
        /// </summary>
        IRace CurrentRace { get; }

        RaceResult LastResults { get; set; }

        int BestResult { get; }

        int RaceCounter { get; }

        IStandartRaceLeaderBoard StandartRaceLeaderBoard { get; }

        IGlobalLeaderBoard GlobalLeaderBoard { get; }

        event Action<IRace> RaceStartEvent;

        PurchaseResult StartRace(MapId mapId, RaceMode mode, ICar car, out IRace race);

        void StopRace();

        float GetFactor(MapId mapId);
    }
}
