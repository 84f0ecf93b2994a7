/*
 * Offers the mission that follows MEMissions.currentMission on the map. OnEnable looks that
 * mission up and preloads the complexity window for its id. When there is no next mission, it
 * hides itself and asks the grid to update its layout. OnClick opens the complexity window for the
 * stored mission.
 */
using UnityEngine;
using ME;

public class MEMissionsShowNextComplexityWindow : MonoBehaviourExt {

    public MEMapComplexityWindow compWindow;
    public Grid grid;
    
    private MEMapInfo mapInfo;
    private MEMapInfo.Mission nextMission;
    
    /////////////////////////////////////////////////////////////////////////////////////////////
    // Events
    /////////////////////////////////////////////////////////////////////////////////////////////
    public void OnEnable() {
        mapInfo = MEMissions.mapInfo;
        // This local shadows the field; the field is assigned only when a next mission exists.
        var nextMission = this.GetNextMission();
        if (nextMission != null) {
            this.nextMission = nextMission;
            if (compWindow) {
                compWindow.Preload(mapInfo, this.nextMission.id);
            }
        } else {
            this.gameObject.SetActive(false);
            if (grid && grid != null) {
                grid.UpdateGrid();
            }
        }
    }
    
    public void OnClick() {
        if (this.nextMission != null) {
            this.ShowComplexityWindow(this.mapInfo, this.nextMission);
        }
    }
    
    /////////////////////////////////////////////////////////////////////////////////////////////
    // Behaviour methods
    /////////////////////////////////////////////////////////////////////////////////////////////
    private void ShowComplexityWindow(MEMapInfo mapInfo, MEMapInfo.Mission missionInfo) {
        if (compWindow) {
            compWindow.ShowWindow(mapInfo, missionInfo);
        }
    }
    
    private MEMapInfo.Mission GetNextMission() {
        return this.mapInfo.GetNextMission(MEMissions.currentMission);
    }
}
