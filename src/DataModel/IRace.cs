using System;
using CodeStage.AntiCheat.ObscuredTypes;
using DataModel.DataSpace;

namespace DataModel
{
    /// <summary>
    /// One race: its cash, rating points, pursuit and the counters of its result.
    /// </summary>
    public interface IRace
    {
        MapId MapId { get; }

        RaceStatus Status { get; }

        bool Paused { get; set; }

        ObscuredInt Cash { get; }

        int RaitingPoints { get; }

        int PursuitLevel { get; set; }

        int PursuitPoints { get; }

        float Distance { get; set; }

        bool ShieldActivity { get; }

        float ShieldActivityTime { get; }

        event Action<ObscuredInt, int> CashChangedEvent;

        event Action<int, int> RatingPointsChangedEvent;

        event Action<int, int, bool> RatingPointsAbsoluteChangedEvent;

        event Action<int> PursuitLevelChangedEvent;

        event Action<int> PursuitPointsChangedEvent;

        int GetPursuitPoint(int level);

        void RegisterAccident(Opponent opponent, int combo);

        /// <summary>
        /// Returns the offer to go on after the crash, or null when the race is over.
        /// </summary>
        IRaceContinuation RegisterAccidentFatal(Opponent opponent, int combo = 0);

        void RegisterMirrors();

        void RegisterNiarmiss();

        void RegisterNitroActivation(float time);

        void RegisterDoubleBump();

        void RegisterRailsTime(int time);

        void RegisterSideTime(int time);

        void RegisterReverseTime(float time);

        void RegisterSpringboard(float time);

        void SetAllTime(float time);

        bool Stop(out bool completed, out RaceResult result);

        void Stop();
    }
}
