using System;
using DataModel.DataSpace;

namespace DataModel.Implementation
{
    /// <summary>
    /// The missions of the player's level from MissionParams, their progress and the level claim.
    /// </summary>
    internal sealed class MissionManager : IMissionManager
    {
        public event Action<IMission> StatusChangedEvent;

        public IMission[] Missions
        {
            get { throw new NotImplementedException(); }
        }

        public MissionData[] GetMissionDatas(int levelIndex)
        {
            throw new NotImplementedException();
        }

        public void RegisterEvent(MissionCategory category, int value)
        {
            throw new NotImplementedException();
        }

        public void Refresh()
        {
            throw new NotImplementedException();
        }
    }
}
