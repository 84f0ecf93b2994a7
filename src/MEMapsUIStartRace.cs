using System;
using UnityEngine;

/// <summary>
/// Start button of one mission level: sets the mission and race selection and starts the race.
/// </summary>
public class MEMapsUIStartRace : MonoBehaviour {

    public void Init(MEMapInfo mapInfo, MEMapInfo.Mission mission, MEMapInfo.Mission.Complexity complexity, MEMapInfo.ComplexityLevel complexityLevel) {
        throw new NotImplementedException();
    }

    void OnClick() {
        throw new NotImplementedException();
    }
}
