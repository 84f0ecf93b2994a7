using System;
using UnityEngine;

/// <summary>
/// The mission failed or completed window that MEMissions shows once the race is stopped.
/// </summary>
public class MEMissionsUIEndWindow : MonoBehaviourExt {

    public void Show() {
        throw new NotImplementedException();
    }
}
