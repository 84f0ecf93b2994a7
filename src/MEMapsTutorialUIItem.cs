/*
 * Shows the tutorial map card. Init supplies the title, picture and mission list. Start fills
 * fixed award labels, hides the award block once the tutorial is completed, and starts a looping
 * picture movement. Activate copies the map's type, id, offer, scene and bots into static fields
 * of StartRaceTrackOnClick, with car class and race mode fixed to Class1 and Standart.
 */
using UnityEngine;
using DataOwnerInternal;
using DataModel.DataSpace;

public class MEMapsTutorialUIItem : MonoBehaviour {

    public Transform root;

    public UITexture mapPicture;
    public RaceResultShowContainer resultsShowContainer;
    public UILabel mapTitle;
    public UIAlphaPanels uiAlpha;
    public UILabel cashAward;
    public UILabel goldAward;
    public GameObject awardRoot;

    public METutorialUIList missionsList;
    private MEMapInfo mapInfo;

    public ME.Tweener tweener;
    public UIAnchor pictureAnchor;

    public float duration = 5f;
    public Vector2 startPicturePosition = new Vector2(0f, -70f);
    public Vector2 endPicturePosition = new Vector2(0f, 70f);
    
    public void Start() {
        
        this.cashAward.text = 1000.ToString();
        this.goldAward.text = 10.ToString();
        // The award row stays visible only while isTutorialCompleted is false.
        this.awardRoot.SetActive(DataOwnerSample.DataModel.isTutorialCompleted == false);

        this.tweener.removeTweens(this);
        // The tween is chained with reflect and repeat, and its value maps onto pixelsOffset. With
        // the default positions the offset is (0,-70) at 0, (0,0) at 0.5 and (0,70) at 1.
        this.tweener.addTween(this.pictureAnchor, this.duration, 0f, 1f).onUpdate((obj, value) => {

            this.pictureAnchor.pixelsOffset = Vector2.Lerp(this.startPicturePosition, this.endPicturePosition, value);

        }).reflect().repeat().tag(this);

    }

    public void Init(MEMapInfo mapInfo) {

        this.mapInfo = mapInfo;
        
        this.mapTitle.text = mapInfo.GetTitle();
        this.mapPicture.mainTexture = mapInfo.GetPicture();

        this.missionsList.Init(mapInfo);

    }
    
    public void Activate() {

        MEMissions.type = MEMissions.Type.Campaign;

        StartRaceTrackOnClick.raceToStartLBType = this.mapInfo.type;
        StartRaceTrackOnClick.raceToStartMapId = this.mapInfo.mapId;
        StartRaceTrackOnClick.raceToStartOfferId = this.mapInfo.offerId;
        StartRaceTrackOnClick.raceToStartSceneName = this.mapInfo.sceneName;
        StartRaceTrackOnClick.currentBots = this.mapInfo.bots.GetList();

        // Class and race mode are set to fixed values here and are not read from mapInfo.
        StartRaceTrackOnClick.raceToStartClassOfCar = ClassId.Class1;
        StartRaceTrackOnClick.raceToStartRaceMode = RaceMode.Standart;
    }
}
