/*
 * Toggles pause on click: it shows the pause panel and sets time scale to 0, or hides the panel
 * and restores 1. Clicks are ignored while the crash panel is active.
 */
using UnityEngine;

public class PauseButton : MonoBehaviour
{
    #region fields
    /// <summary>
    /// Static, so every PauseButton flips the same state.
    /// </summary>
    private static bool isPaused = false;
    #endregion

    #region Mono
    void Start () {
	
    }
	
    void Update () {
	
    }

    void OnClick () {

        if (GUIDriveModeManager.Instance.CrashPanel.activeSelf) {
            return;
        }

        isPaused = !isPaused;
		
        if (isPaused) {
            GUIDriveModeManager.Instance.PausePanel.SetActive(true);
            Time.timeScale = 0.0f;
        } else {
            GUIDriveModeManager.Instance.PausePanel.SetActive(false);
            Time.timeScale = 1.0f;
        }
    }
    #endregion
}
