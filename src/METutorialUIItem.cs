/*
 * Fills one tutorial mission row from the mission's easy level and links the row to the shared
 * draggable panel. It shows the unlocked or locked sprite depending on completion and returns that
 * completion state to the caller.
 */
using UnityEngine;
using DataModel.DataSpace;

public class METutorialUIItem : MonoBehaviourExt {

	public string lockedSpriteName;
	public string unlockedSpriteName;
    public UISprite icon;
    public UILabel title;
    public UILabel description;
    public UIDragPanelContents dragContent;
    public MEMapsUIStartRace startButton;

	public bool Init(WUIDraggablePanel dragPanel, MEMapInfo mapInfo, MEMapInfo.Mission missionInfo) {

        this.dragContent.wdraggablePanel = dragPanel;
        
        this.title.text = missionInfo.easy.GetTitle();
        this.description.text = missionInfo.easy.task.GetText();
		var isCompleted = missionInfo.easy.IsCompleted(mapInfo.mapId, missionInfo.id, MEMapInfo.ComplexityLevel.Easy);
        this.icon.spriteName = isCompleted == true ? this.unlockedSpriteName : this.lockedSpriteName;
        this.startButton.Init(mapInfo, missionInfo, missionInfo.easy, MEMapInfo.ComplexityLevel.Easy);
        // Every row's Init also switches the mission type to Campaign.
        MEMissions.type = MEMissions.Type.Campaign;

		return isCompleted;
    }
}
