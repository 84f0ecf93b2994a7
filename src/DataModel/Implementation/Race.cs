using System;
using CodeStage.AntiCheat.ObscuredTypes;
using DataModel.DataSpace;

namespace DataModel.Implementation
{
    /// <summary>
    /// One race: cash, rating points and pursuit from the race settings, and the counters of its
    /// RaceResult.
    /// </summary>
    internal sealed class Race : IRace
    {
        public event Action<ObscuredInt, int> CashChangedEvent;

        public event Action<int, int> RatingPointsChangedEvent;

        public event Action<int, int, bool> RatingPointsAbsoluteChangedEvent;

        public event Action<int> PursuitLevelChangedEvent;

        public event Action<int> PursuitPointsChangedEvent;

        public MapId MapId
        {
            get { throw new NotImplementedException(); }
        }

        public RaceStatus Status
        {
            get { throw new NotImplementedException(); }
        }

        public bool Paused
        {
            get { throw new NotImplementedException(); }
            set { throw new NotImplementedException(); }
        }

        public ObscuredInt Cash
        {
            get { throw new NotImplementedException(); }
        }

        public int RaitingPoints
        {
            get { throw new NotImplementedException(); }
        }

        public int PursuitLevel
        {
            get { throw new NotImplementedException(); }
            set { throw new NotImplementedException(); }
        }

        public int PursuitPoints
        {
            get { throw new NotImplementedException(); }
        }

        public float Distance
        {
            get { throw new NotImplementedException(); }
            set { throw new NotImplementedException(); }
        }

        public bool ShieldActivity
        {
            get { throw new NotImplementedException(); }
        }

        public float ShieldActivityTime
        {
            get { throw new NotImplementedException(); }
        }

        public int GetPursuitPoint(int level)
        {
            throw new NotImplementedException();
        }

        public void RegisterAccident(Opponent opponent, int combo)
        {
            throw new NotImplementedException();
        }

        public IRaceContinuation RegisterAccidentFatal(Opponent opponent, int combo = 0)
        {
            throw new NotImplementedException();
        }

        public void RegisterMirrors()
        {
            throw new NotImplementedException();
        }

        public void RegisterNiarmiss()
        {
            throw new NotImplementedException();
        }

        public void RegisterNitroActivation(float time)
        {
            throw new NotImplementedException();
        }

        public void RegisterDoubleBump()
        {
            throw new NotImplementedException();
        }

        public void RegisterRailsTime(int time)
        {
            throw new NotImplementedException();
        }

        public void RegisterSideTime(int time)
        {
            throw new NotImplementedException();
        }

        public void RegisterReverseTime(float time)
        {
            throw new NotImplementedException();
        }

        public void RegisterSpringboard(float time)
        {
            throw new NotImplementedException();
        }

        public void SetAllTime(float time)
        {
            throw new NotImplementedException();
        }

        public bool Stop(out bool completed, out RaceResult result)
        {
            throw new NotImplementedException();
        }

        public void Stop()
        {
            throw new NotImplementedException();
        }
    }
}
