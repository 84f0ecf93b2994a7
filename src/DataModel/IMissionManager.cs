using System;
using DataModel.DataSpace;

namespace DataModel
{
    /// <summary>
    /// The missions of the player's level: their progress, and the claim of the next level.
    /// </summary>
    public interface IMissionManager
    {
        IMission[] Missions { get; }

        event Action<IMission> StatusChangedEvent;

        MissionData[] GetMissionDatas(int levelIndex);

        /// <summary>
        /// Moves the missions of this category on by value.
        /// </summary>
        void RegisterEvent(MissionCategory category, int value);

        /// <summary>
        /// Claims the level when its missions are done and takes the next level's missions.
        /// </summary>
        void Refresh();
    }
}
