using System;
using UnityEngine;

/// <summary>
/// The tutorial's dialog, label and arrows, and the completion of the tutorial.
/// </summary>
public class METutorialHelper : MonoBehaviour {

    public static METutorialHelper instance;

    public METutorialArrow[] arrows;
    public METutorialLabel label;

    void Awake() {
        instance = this;
    }

    public static void ShowDialogWindow(string text, Action onClose) {
        throw new NotImplementedException();
    }

    /// <summary>
    /// locKey is a localization key.
    /// </summary>
    public static void ShowLabel(string locKey) {
        instance.label.Show(locKey);
    }

    public static void HideLabel() {
        instance.label.Hide();
    }

    public static void ShowArrow(int index, GameObject target, float angle) {
        instance.arrows[index].ShowArrow(target, angle);
    }

    public static void CompleteTutorial(MEMapInfo map) {
        throw new NotImplementedException();
    }
}
