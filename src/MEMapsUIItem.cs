using DataModel.DataSpace;
using UnityEngine;

/// <summary>
/// The normal (non-tutorial) map card. Campaign maps list their missions, free ride maps their
/// leagues.
/// </summary>
public class MEMapsUIItem : MonoBehaviourExt {

    public UITexture mapPicture;
    public UILabel mapTitle;
    public GameObject lockedContainer;
    public UILabel neededLevel;
    public MEMissionsUIList missionsList;
    public MELeaguesUIList leaguesList;

    private MEMapsUITypeChoose.Category category;
    private MEMapInfo mapInfo;
    private bool locked;

    /// <summary>
    /// A map locked by the player's level shows the needed level and neither list.
    /// </summary>
    public void Init(MEMapsUITypeChoose.Category category, MEMapInfo mapInfo, bool selected) {

        this.category = category;
        this.mapInfo = mapInfo;

        this.mapTitle.text = mapInfo.GetTitle();
        this.mapPicture.mainTexture = mapInfo.GetPicture();

        this.locked = mapInfo.IsLockedByLevel(category, DataOwnerSample.DataModel.Account.Level);
        this.lockedContainer.SetActive(this.locked);
        this.neededLevel.text = mapInfo.GetNeededLevel(category).ToString();

        this.missionsList.gameObject.SetActive(this.IsCampaign() && !this.locked);
        this.leaguesList.gameObject.SetActive(!this.IsCampaign() && !this.locked);
        if (this.locked) return;

        if (this.IsCampaign()) {
            this.missionsList.Init(mapInfo);
        } else {
            this.leaguesList.Init(mapInfo);
        }
    }

    /// <summary>
    /// Init must come first. Selects this map's race; a locked map gets no scene, so nothing starts.
    /// </summary>
    public void Activate() {

        Select(this.mapInfo, this.IsCampaign() ? MEMissions.Type.Campaign : MEMissions.Type.FreeRide);
        if (this.locked) {
            StartRaceTrackOnClick.raceToStartSceneName = null;
        }

        if (!this.IsCampaign()) {
            MEStatistic.FreeRide.Start(this.mapInfo.mapId, this.mapInfo.bots.GetLeagueIndex());
        }
    }

    /// <summary>
    /// Sets the shared start-race state so the next race launched loads the map and scene with its
    /// bots.
    /// </summary>
    public static void Select(MEMapInfo mapInfo, MEMissions.Type type) {

        MEMissions.type = type;
        MEMissions.mapInfo = mapInfo;

        StartRaceTrackOnClick.raceToStartLBType = mapInfo.type;
        StartRaceTrackOnClick.raceToStartMapId = mapInfo.mapId;
        StartRaceTrackOnClick.raceToStartOfferId = mapInfo.offerId;
        StartRaceTrackOnClick.raceToStartSceneName = mapInfo.sceneName;
        StartRaceTrackOnClick.currentBots = mapInfo.bots.GetList();

        StartRaceTrackOnClick.raceToStartClassOfCar = ClassId.Class1;
        StartRaceTrackOnClick.raceToStartRaceMode = RaceMode.Standart;
    }

    /// <summary>
    /// Tapping a card picks its map.
    /// </summary>
    void OnClick() {
        this.Activate();
    }

    private bool IsCampaign() {
        return (this.category & MEMapsUITypeChoose.Category.Campaign) != 0;
    }
}
