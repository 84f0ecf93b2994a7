/*
 * On each enable, fills the level caption with the account level and shows the gold reward and
 * caption for reaching the next level; at level 4 both refer to level 5.
 */
using UnityEngine;
using DataModel;

public class CurrentLevelMissions : MonoBehaviour
{
    private const string LEVEL_LABEL = "playerLevelCaption";

    [SerializeField]
    private UILabel levelLabel;

    [SerializeField]
    private UILabel goldLabel;

    [SerializeField] 
    private UILabel xLabel;

    public void OnEnable()
    {
        int level = (int)DataOwnerSample.DataModel.Account.Level;
        levelLabel.text = string.Format(Localization.Localize(LEVEL_LABEL), level);

        goldLabel.text = LevelViewController.GoldForLevel(level + 1).ToString();

        xLabel.text = string.Format(Localization.Localize("xLevel"), level + 1);
    }
}
