using System;
using System.Linq;
using UnityEngine;

/// <summary>
/// The tutorial's dialog, label and arrows, and the completion of the tutorial.
/// </summary>
public class METutorialHelper : MonoBehaviour {

    /// <summary>
    /// The award for the whole tutorial, as MEMapsTutorialUIItem shows it.
    /// </summary>
    public const int awardCash = 1000;
    public const int awardGold = 10;

    public static METutorialHelper instance;

    public METutorialArrow[] arrows;
    public METutorialLabel label;
    public MEMissionsWindow dialog;
    public UILabel dialogText;

    void Awake() {
        instance = this;
    }

    /// <summary>
    /// The helper sits in the tutorial race scene, so its start is the start of a tutorial mission.
    /// </summary>
    void Start() {
        MEStatistic.Tutorial.Start(MEMissions.currentMission != null ? MEMissions.currentMission.id.ToString() : string.Empty);
    }

    /// <summary>
    /// text is a localization key; onClose runs when the dialog is closed.
    /// </summary>
    public static void ShowDialogWindow(string text, Action onClose) {
        instance.dialogText.text = Localization.Localize(text);
        instance.dialog.ShowWindow(onClose);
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

    /// <summary>
    /// The tutorial is completed, and its award paid, once every mission of the tutorial map is
    /// completed (tutorial missions are played on Easy). A completed tutorial pays nothing again.
    /// </summary>
    public static void CompleteTutorial(MEMapInfo map) {
        var model = DataOwnerSample.DataModel;
        if (model.isTutorialCompleted) return;
        if (!map.GetMissionsList().All(mission => mission.IsCompleted(map.mapId, MEMapInfo.ComplexityLevel.Easy))) return;

        model.Account.AddCash(awardCash);
        model.Account.AddGold(awardGold);
        model.isTutorialCompleted = true;
        MEStatistic.Tutorial.End(map.mapId.ToString());
    }
}
