using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using CodeStage.AntiCheat.ObscuredTypes;
using DataModel.DataSpace;

namespace DataModel.Implementation
{
    /// <summary>
    /// The missions of the level seen as one set, over the mission manager.
    /// </summary>
    internal sealed class MissionSet : IMissionSet
    {
        readonly MissionManager _missionManager;

        internal MissionSet(MissionManager missionManager)
        {
            _missionManager = missionManager;
            _missionManager.MissionsChangedEvent += OnMissionsChanged;
        }

        public event Action<IMissionSet> ChangedEvent;

        public int Count
        {
            get { return _missionManager.Missions.Length; }
        }

        /// <summary>
        /// What buying a mission of the set costs: the first mission still active, or 0 when none is.
        /// </summary>
        public ObscuredInt MissionCost
        {
            get
            {
                var mission = _missionManager.Missions.FirstOrDefault(item => item.Status == MissionStatus.Active);
                return mission != null ? mission.MissionCost : (ObscuredInt)0;
            }
        }

        public IEnumerator<IMission> GetEnumerator()
        {
            return ((IEnumerable<IMission>)_missionManager.Missions).GetEnumerator();
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }

        void OnMissionsChanged()
        {
            if (ChangedEvent != null) ChangedEvent(this);
        }
    }
}
