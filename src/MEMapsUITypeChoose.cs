using System;
using UnityEngine;

/// <summary>
/// The root map menu: picks Campaign, Free ride or the tutorial and builds one
/// MEMapsSwitchableUIItem per map of that category.
/// </summary>
public class MEMapsUITypeChoose : MonoBehaviourExt {

    /// <summary>
    /// Serialized in the MEMapInfo assets; a map may belong to both categories.
    /// </summary>
    [Flags]
    public enum Category {
        None = 0,
        Campaign = 1,
        FreeRide = 2,
        CampaignAndFreeRide = 3
    }

    public void ShowTutorial() {
        throw new NotImplementedException();
    }
}
