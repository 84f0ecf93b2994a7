using UnityEngine;

/// <summary>
/// Start button of one mission level: sets the mission and race selection and starts the race.
/// </summary>
public class MEMapsUIStartRace : MonoBehaviour {

    public GameObject classNeededPopup;

    private MEMapInfo mapInfo;
    private MEMapInfo.Mission mission;
    private MEMapInfo.Mission.Complexity complexity;
    private MEMapInfo.ComplexityLevel complexityLevel;

    public void Init(MEMapInfo mapInfo, MEMapInfo.Mission mission, MEMapInfo.Mission.Complexity complexity, MEMapInfo.ComplexityLevel complexityLevel) {
        this.mapInfo = mapInfo;
        this.mission = mission;
        this.complexity = complexity;
        this.complexityLevel = complexityLevel;
    }

    /// <summary>
    /// The mission and the map's race (as its card selects it) go into the shared statics, then the
    /// race starts as StartRaceButton starts it.
    /// </summary>
    void OnClick() {
        if (!enabled)
            return;

        MEMissions.currentMission = this.mission;
        MEMissions.currentComplexityLevel = this.complexityLevel;
        MEMissions.currentComplexity = this.complexity;
        MEMapsUIItem.Select(this.mapInfo, MEMissions.Type.Campaign);

        MEStatistic.Missions.Start(this.mapInfo.mapId, this.mission.id, this.complexityLevel);

        if (!StartRaceTrackOnClick.IsClassOk(StartRaceTrackOnClick.raceToStartClassOfCar)) {
            classNeededPopup.SetActive(true);
            return;
        }

        MissionObserver.ShowMissionBuyOrStartRace();
    }
}
