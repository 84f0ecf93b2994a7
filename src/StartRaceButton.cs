/*
 * On click, if enabled, shows a popup when the current car is below the class saved by the last
 * track selection; otherwise MissionObserver takes over.
 */
using DataModel.DataSpace;
using UnityEngine;

[AddComponentMenu("NGUI/Examples/Load Level On Click")]
public class StartRaceButton : MonoBehaviour
{
    public GameObject classNeededPopup;

    void OnClick()
    {
        if (!enabled)
            return;

        ClassId classNeed = StartRaceTrackOnClick.raceToStartClassOfCar;

        if (!StartRaceTrackOnClick.IsClassOk(classNeed))
        {
            classNeededPopup.SetActive(true);

            return;
        }

        MissionObserver.ShowMissionBuyOrStartRace();
    }
}
