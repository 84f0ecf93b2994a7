using UnityEngine;

/// <summary>
/// The mission failed or completed window that MEMissions shows once the race is stopped.
/// </summary>
public class MEMissionsUIEndWindow : MonoBehaviourExt {

    /// <summary>
    /// Holds MEMissionCompletedWindow (or the failed text) and the next-mission buttons.
    /// </summary>
    public MEMissionsWindow window;

    public void Show() {
        this.gameObject.SetActive(true);
        this.window.ShowWindow();
    }
}
