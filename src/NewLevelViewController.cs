/*
 * Fills the level-up window with the level title, the gold for that level and the level label, and
 * initialises the mission views from that level's mission data. It activates itself only after all
 * of this is filled in.
 */
using UnityEngine;
using DataModel.DataSpace;

public class NewLevelViewController : MonoBehaviour {
    private const string NEW_LEVEL_LABEL = "newLevelLabel";

    [SerializeField]
    private UILabel newLevelLabel;

    [SerializeField]
    private UILabel goldLabel;

    [SerializeField]
    private UILabel xLabel;

    [SerializeField]
    private MissionView[] missionViews;

    public void ShowLevel(int level) {
        newLevelLabel.text = string.Format(Localization.Localize(NEW_LEVEL_LABEL), level);
        goldLabel.text = LevelViewController.GoldForLevel(level).ToString();
        xLabel.text = string.Format(Localization.Localize("xLevel"), level);
        // Called with level minus one, so level 3 passes 2; missionViews needs at least as many
        // entries as the returned array.
        var missions = DataOwnerSample.DataModel.MissionManager.GetMissionDatas(level - 1);
        for (var i = 0; i < missions.Length; i++) {
            missionViews[i].Init(missions[i]);
        }

        gameObject.SetActive(true);
    }
}
