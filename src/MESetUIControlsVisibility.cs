/*
 * Applies per-scene tutorial visibility to HUD controls, namely the nitro button, cop stars,
 * off-road wheel icon, combo panel and task panel, after a short delay.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class MESetUIControlsVisibility : MonoBehaviour
{
    public bool showNitro;
    public bool showCopStars;
    public bool showOffRoadWheel;
    public bool showCombo;
    public bool showTasks;

    IEnumerator Start()
    {
        // The delay lets every Awake run first, so METutorialUIControls.instance is already
        // assigned by the time it is read.
        yield return new WaitForSeconds(0.1f);
        METutorialUIControls.instance.nitroButton.SetActive(showNitro);
        METutorialUIControls.instance.copStarsRoot.SetActive(showCopStars);
        METutorialUIControls.instance.wheelIcon.SetActive(showOffRoadWheel);
        METutorialUIControls.instance.comboObject.transform.parent.gameObject.SetActive(showCombo);
        // Tasks are only ever hidden here; a true value leaves the task panel as it is.
        if (!showTasks)
        {
            MEModeHideShow.instance.Disable();
        }
    }
}
