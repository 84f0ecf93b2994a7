using System;
using UnityEngine;

/// <summary>
/// The continue-after-crash window on DataOwnerSample's continueRacePopup: a free continue or one
/// for gold. The tutorial continue is free.
/// </summary>
public class MEContinueRace : MonoBehaviourExt {

    /// <summary>
    /// Raised each time the window is shown.
    /// </summary>
    public static event Action<MEContinueRace> OnShow;

    public bool isTutorial;
    public GameObject continueButtonFree;

    public void ShowWindow(Action onContinue, Action onCancel) {
        throw new NotImplementedException();
    }
}
