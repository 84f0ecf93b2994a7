using System;
using UnityEngine;

/// <summary>
/// The normal (non-tutorial) map card. Campaign maps list their missions, free ride maps their
/// leagues.
/// </summary>
public class MEMapsUIItem : MonoBehaviourExt {

    public void Init(MEMapsUITypeChoose.Category category, MEMapInfo mapInfo, bool selected) {
        throw new NotImplementedException();
    }

    /// <summary>
    /// Init must come first.
    /// </summary>
    public void Activate() {
        throw new NotImplementedException();
    }
}
