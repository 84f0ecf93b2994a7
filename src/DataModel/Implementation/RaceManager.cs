using System;
using DataModel.DataSpace;

namespace DataModel.Implementation
{
    /// <summary>
    /// Starts and stops races, keeps the last and best results and the race leaderboards.
    /// </summary>
    internal sealed class RaceManager : IRaceManager
    {
        public event Action<IRace> RaceStartEvent;

        public IRace CurrentRace
        {
            get { throw new NotImplementedException(); }
        }

        public RaceResult LastResults
        {
            get { throw new NotImplementedException(); }
            set { throw new NotImplementedException(); }
        }

        public int BestResult
        {
            get { throw new NotImplementedException(); }
        }

        public int RaceCounter
        {
            get { throw new NotImplementedException(); }
        }

        public IStandartRaceLeaderBoard StandartRaceLeaderBoard
        {
            get { throw new NotImplementedException(); }
        }

        public IGlobalLeaderBoard GlobalLeaderBoard
        {
            get { throw new NotImplementedException(); }
        }

        public PurchaseResult StartRace(MapId mapId, RaceMode mode, ICar car, out IRace race)
        {
            throw new NotImplementedException();
        }

        public void StopRace()
        {
            throw new NotImplementedException();
        }

        public float GetFactor(MapId mapId)
        {
            throw new NotImplementedException();
        }
    }
}
