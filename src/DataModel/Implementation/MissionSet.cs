using System;
using System.Collections;
using System.Collections.Generic;
using CodeStage.AntiCheat.ObscuredTypes;

namespace DataModel.Implementation
{
    /// <summary>
    /// The missions of the level seen as one set, over the mission manager.
    /// </summary>
    internal sealed class MissionSet : IMissionSet
    {
        public event Action<IMissionSet> ChangedEvent;

        public int Count
        {
            get { throw new NotImplementedException(); }
        }

        public ObscuredInt MissionCost
        {
            get { throw new NotImplementedException(); }
        }

        public IEnumerator<IMission> GetEnumerator()
        {
            throw new NotImplementedException();
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            throw new NotImplementedException();
        }
    }
}
