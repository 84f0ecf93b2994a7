/*
 * Fills the mission-completed window from MEMissions.currentComplexity on Start: the cash and
 * experience awards, the task text, and the video button's cash value, each only when its
 * reference is assigned.
 */
using UnityEngine;

public class MEMissionCompletedWindow : MonoBehaviourExt {

    public RaceResultItem cashLabel;
    public RaceResultItem experienceLabel;
    public ApplifierImpactCash videoButton;
    public UILabel taskText;
    
	// Use this for initialization
	public void Start() {
        if (cashLabel && cashLabel != null) {
            var cash = MEMissions.currentComplexity.award.cash;
            cashLabel.SetValue(cash);
            if (videoButton) {
                videoButton.cashValue = cash;
            }
        }
        if (experienceLabel && experienceLabel != null) {
            experienceLabel.SetValue(MEMissions.currentComplexity.award.experience);
        }
        if (taskText && taskText != null) {
            taskText.text = MEMissions.currentComplexity.GetText();
        }
	}
}
