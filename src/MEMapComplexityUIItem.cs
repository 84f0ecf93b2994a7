/*
 * Fills one difficulty card of a mission from the level picked by its complexityLevel, hands that
 * level to the start-race button, shows either the completed or the not-completed container, then
 * slides the card's anchor from startPos to endPos with a bouncing ease.
 */
using DataModel.DataSpace;
using ME;
using UnityEngine;

public class MEMapComplexityUIItem : MonoBehaviourExt {

    public GameObject completedContainer;
    public GameObject nonCompletedContainer;
    public UILabel taskText;
    public UILabel cashValue;
    public UILabel experienceValue;
    public MEMapsUIStartRace button;
    public MEMapInfo.ComplexityLevel complexityLevel;
    public Tweener tweener;
    public UIAnchor anchor;
    public Vector2 startPos;
    public Vector2 endPos;
    public float duration = 1f;

    public void Init(MEMapInfo mapInfo, MEMapInfo.Mission missionInfo) {

        var levelInfo = missionInfo.GetLevel(this.complexityLevel);
        this.button.Init(mapInfo, missionInfo, levelInfo, this.complexityLevel);

        this.taskText.text = levelInfo.GetText();
        // The spaces in the pattern group digits by three, so 1234567 shows as "1 234 567"; Trim
        // drops any spaces left in front of shorter numbers.
        this.cashValue.text = levelInfo.award.cash.ToString("### ### ##0").Trim();
        this.experienceValue.text = levelInfo.award.experience.ToString("### ### ##0").Trim();

        if (missionInfo.IsCompleted(mapInfo.mapId, this.complexityLevel) == true) {
            this.nonCompletedContainer.SetActive(false);
            this.completedContainer.SetActive(true);
        } else {
            this.nonCompletedContainer.SetActive(true);
            this.completedContainer.SetActive(false);
        }

        var transition = Ease.OutBounce;
        // Removing tweens tagged with this item first stops an earlier slide when Init runs again,
        // so two tweens never write pixelsOffset at once.
        this.tweener.removeTweens(this);
        // The eased value runs from 0 to 1 over duration and is mapped onto the offset; at value
        // 0.5 the anchor sits halfway between startPos and endPos.
        this.tweener.addTween(this.anchor, this.duration, 0f, 1f).onUpdate((obj, value) => {

            this.anchor.pixelsOffset = Vector2.Lerp(this.startPos, this.endPos, value);

        }).tag(this).ease(transition);

    }

}
