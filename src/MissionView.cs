/*
 * Fills a label and checkbox for one mission. A live IMission shows its progress and is unticked
 * only while still Active. A MissionData entry always shows ticked, with its requirement filling
 * both format slots.
 */
using DataModel;
using DataModel.DataSpace;
using UnityEngine;

public class MissionView : MonoBehaviour {

    [SerializeField]
    private UILabel label;

    [SerializeField]
    private UICheckbox checkbox;

    public void Init(IMission mission) {
        label.text = string.Format(Localization.Localize(mission.LocalizationKey), mission.Requirement, mission.Progress);

        // Any status other than Active counts as done, so the box starts and stays checked.
        var isNew = mission.Status == MissionStatus.Active;
        checkbox.startsChecked = !isNew;
        checkbox.isChecked = !isNew;
    }

    public void Init(MissionData mission) {
        label.text = string.Format(Localization.Localize(mission.LocalizationKey), mission.Requirement, mission.Requirement);
        checkbox.startsChecked = true;
        checkbox.isChecked = true;
    }
}
