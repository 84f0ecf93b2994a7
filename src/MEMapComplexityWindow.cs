/*
 * Shows the difficulty choice window for one mission. Preload sets the map title and picture.
 * ShowWindow stores a close callback, sets campaign mission mode, pushes the window onto the
 * window stack, fades its panels in, records the selection in statistics and initialises every
 * difficulty item. Hiding calls the stored callback at once and fades out, and it deactivates the
 * object only when the fade ends. The show and hide tweens share the tag this, so each one cancels
 * the other.
 */
using DataModel.DataSpace;
using ME;
using UnityEngine;

public class MEMapComplexityWindow : MonoBehaviourExt {

    public UILabel mapTitle;
    public UITexture mapPicture;
    public Tweener tweener;
    public UIAlphaPanels alphaPanels;

    public MEMapComplexityUIItem[] items;

    private System.Action onClose;
    public float duration = 1f;

    public void Preload(MEMapInfo mapInfo, int id = 0) {
        // With id 3 the title gets a space plus the localized "MissionNumber" pattern formatted
        // with 3; an id of 0 or below leaves the plain map title.
        this.mapTitle.text = mapInfo.GetTitle() + (id > 0 ? " " + string.Format(Localization.Localize("MissionNumber"), id) : string.Empty);
        this.mapPicture.mainTexture = mapInfo.GetPicture();
    }

    public void ShowWindow(MEMapInfo mapInfo, MEMapInfo.Mission missionInfo, System.Action onClose = null) {

        this.onClose = onClose;

        MEMissions.type = MEMissions.Type.Campaign;

        this.gameObject.SetActive(true);
        WindowsStack.PushWindow(this.gameObject, true);

        this.ShowAnimation();

        MEStatistic.Missions.Select(mapInfo.mapId, missionInfo.id);

        for (int i = 0, cnt = this.items.Length; i < cnt; ++i) {

            this.items[i].Init(mapInfo, missionInfo);

        }
        
    }

    public void Hide() {

        this.HideWindow();

    }

    public void HideWindow() {
        
        // The callback runs before the fade starts, not when it finishes.
        if (this.onClose != null) this.onClose.Invoke();

        this.HideAnimation(() => {
            this.gameObject.SetActive(false);
        });

    }

    private void ShowAnimation() {

        this.tweener.removeTweens(this);
        this.tweener.addTween(this.alphaPanels, this.duration, 0f, 1f).onUpdate((obj, value) => {

            this.alphaPanels.alpha = value;

        }).tag(this);

    }

    private void HideAnimation(System.Action callback) {

        this.tweener.removeTweens(this);
        this.tweener.addTween(this.alphaPanels, this.duration, 1f, 0f).onUpdate((obj, value) => {

            this.alphaPanels.alpha = value;

        }).onComplete((obj) => {

            if (callback != null) callback.Invoke();
            
        }).tag(this);

    }

}
