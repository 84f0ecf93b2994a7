/*
 * Holds a tutorial view and a mission-list view for one map. Both start hidden, and Init enables
 * only the one that fits: the tutorial view for MapId.Tutorial and the mission list for any other
 * map. Activate forwards to the same view using the stored mapInfo, so Init must run before
 * Activate.
 */
using DataModel.DataSpace;
using UnityEngine;

public class MEMapsSwitchableUIItem : MonoBehaviourExt {

    public Transform root;

    public UIAlphaPanels uiAlpha;
    public MEMapsTutorialUIItem tutorialList;
    public MEMapsUIItem missionList;

    private MEMapInfo mapInfo;
    
    private void Awake() {
		Debug.Log("sdsdsa d="+ this.uiAlpha);
        this.tutorialList.gameObject.SetActive(false);
        this.missionList.gameObject.SetActive(false);
    }

    public void Init(MEMapsUITypeChoose.Category category, MEMapInfo mapInfo, bool selected) {
        
        this.mapInfo = mapInfo;
        
        switch (mapInfo.mapId) {

        case MapId.Tutorial:
            this.tutorialList.gameObject.SetActive(true);
            this.tutorialList.Init(this.mapInfo);
            break;
        default:
            this.missionList.gameObject.SetActive(true);
            this.missionList.Init(category, this.mapInfo, selected);
            break;

        }

    }
    
    public void Activate() {

        switch (this.mapInfo.mapId) {

        case MapId.Tutorial:
            this.tutorialList.Activate();
            break;
        default:
            this.missionList.Activate();
            break;

        }
    }
}
