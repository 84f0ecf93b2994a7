using System;
using UnityEngine;

/// <summary>
/// One mission of the snake list, with the connector that joins it to the previous one.
/// </summary>
public class MEMissionUIItem : MonoBehaviourExt {

    public enum ConnectionType {
        None,
        ToRight,
        ToLeft,
        ToTopRight,
        ToTopLeft
    }

    /// <summary>
    /// Returns whether the mission is completed; the first one that is not gets scrolled to.
    /// </summary>
    public bool Init(WUIDraggablePanel dragPanel, MEMapInfo mapInfo, MEMapInfo.Mission mission, ConnectionType connection, float cellWidth, float cellHeight) {
        throw new NotImplementedException();
    }
}
