using UnityEngine;

/// <summary>
/// One mission of the snake list, with the connector that joins it to the previous one.
/// </summary>
public class MEMissionUIItem : MonoBehaviourExt {

    public enum ConnectionType {
        None,
        ToRight,
        ToLeft,
        ToTopRight,
        ToTopLeft
    }

    public string lockedSpriteName;
    public string openedSpriteName;
    public string completedSpriteName;
    public UISprite icon;
    public UILabel title;
    public Transform connector;
    public UIDragPanelContents dragContent;
    public MEMapComplexityWindow complexityWindow;

    private MEMapInfo mapInfo;
    private MEMapInfo.Mission mission;

    /// <summary>
    /// Returns whether the mission is completed; the first one that is not gets scrolled to.
    /// </summary>
    public bool Init(WUIDraggablePanel dragPanel, MEMapInfo mapInfo, MEMapInfo.Mission mission, ConnectionType connection, float cellWidth, float cellHeight) {

        this.mapInfo = mapInfo;
        this.mission = mission;

        this.dragContent.wdraggablePanel = dragPanel;
        this.title.text = mission.id.ToString();

        var isCompleted = mission.IsCompleted(mapInfo.mapId);
        this.icon.spriteName = isCompleted ? this.completedSpriteName : (mission.IsOpened(mapInfo) ? this.openedSpriteName : this.lockedSpriteName);

        // The connector lies halfway to the previous item: to the left of an item that follows to
        // the right, to the right of one that follows to the left, above the first item of a row.
        this.connector.gameObject.SetActive(connection != ConnectionType.None);
        switch (connection) {
        case ConnectionType.ToRight:
            this.connector.localPosition = new Vector3(-cellWidth * 0.5f, 0f, 0f);
            this.connector.localRotation = Quaternion.identity;
            break;
        case ConnectionType.ToLeft:
            this.connector.localPosition = new Vector3(cellWidth * 0.5f, 0f, 0f);
            this.connector.localRotation = Quaternion.identity;
            break;
        case ConnectionType.ToTopRight:
        case ConnectionType.ToTopLeft:
            this.connector.localPosition = new Vector3(0f, cellHeight * 0.5f, 0f);
            this.connector.localRotation = Quaternion.AngleAxis(90f, Vector3.forward);
            break;
        }

        return isCompleted;
    }

    /// <summary>
    /// Only an opened mission offers its difficulties.
    /// </summary>
    void OnClick() {
        if (this.mission.IsOpened(this.mapInfo)) {
            this.complexityWindow.ShowWindow(this.mapInfo, this.mission);
        }
    }
}
