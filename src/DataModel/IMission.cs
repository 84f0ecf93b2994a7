using System;
using CodeStage.AntiCheat.ObscuredTypes;
using DataModel.DataSpace;

namespace DataModel
{
    /// <summary>
    /// One mission of the level.
    /// </summary>
    public interface IMission
    {
        string Text { get; }

        string LocalizationKey { get; }

        int Requirement { get; }

        int Progress { get; }

        MissionStatus Status { get; }

        ObscuredInt MissionCost { get; }

        /// <summary>
        /// What the mission gives, or null.
        /// </summary>
        MissionReward[] Rewards { get; }

        event Action<IMission> StatusChangedEvent;

        /// <summary>
        /// Completes the mission for gold.
        /// </summary>
        PurchaseResult Purchase();
    }
}
