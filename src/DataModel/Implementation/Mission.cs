using System;
using CodeStage.AntiCheat.ObscuredTypes;
using DataModel.DataSpace;

namespace DataModel.Implementation
{
    /// <summary>
    /// One mission of the level over its MissionData.
    /// </summary>
    internal sealed class Mission : IMission
    {
        public event Action<IMission> StatusChangedEvent;

        public string Text
        {
            get { throw new NotImplementedException(); }
        }

        public string LocalizationKey
        {
            get { throw new NotImplementedException(); }
        }

        public int Requirement
        {
            get { throw new NotImplementedException(); }
        }

        public int Progress
        {
            get { throw new NotImplementedException(); }
        }

        public MissionStatus Status
        {
            get { throw new NotImplementedException(); }
        }

        public ObscuredInt MissionCost
        {
            get { throw new NotImplementedException(); }
        }

        public MissionReward[] Rewards
        {
            get { throw new NotImplementedException(); }
        }

        public PurchaseResult Purchase()
        {
            throw new NotImplementedException();
        }
    }
}
