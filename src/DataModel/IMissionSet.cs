using System;
using System.Collections.Generic;
using CodeStage.AntiCheat.ObscuredTypes;

namespace DataModel
{
    /// <summary>
    /// The missions of the level as one set.
    /// </summary>
    public interface IMissionSet : IEnumerable<IMission>
    {
        int Count { get; }

        ObscuredInt MissionCost { get; }

        event Action<IMissionSet> ChangedEvent;
    }
}
