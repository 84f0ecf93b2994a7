/*
 * Keeps a label showing the account's skill points, subscribing to the change event while enabled
 * and refreshing on each change.
 */
using CodeStage.AntiCheat.ObscuredTypes;
using UnityEngine;

public class MESkillsPointsObserver : MonoBehaviourExt
{
    public UILabel pointsLabel;

    public void OnEnable()
    {
        // Without a data model there is nothing to subscribe to or show, so the label is left
        // unchanged.
        if (DataOwnerSample.DataModel == null)
        {
            return;
        }
        DataOwnerSample.DataModel.Account.SkillPointsChanged += SkillPointsChanged;
        UpdateView();
    }

    public void OnDisable()
    {
        if (DataOwnerSample.DataModel == null)
        {
            return;
        }
        DataOwnerSample.DataModel.Account.SkillPointsChanged -= SkillPointsChanged;
    }

    /// <summary>
    /// The new value and delta are ignored because UpdateView reads the current total itself.
    /// </summary>
    private void SkillPointsChanged(ObscuredInt newValue, int delta)
    {
        UpdateView();
    }

    private void UpdateView()
    {
        pointsLabel.text = string.Format(Localization.Localize("SkillsCaption"), DataOwnerSample.DataModel.Account.SkillPoints);
    }
}
