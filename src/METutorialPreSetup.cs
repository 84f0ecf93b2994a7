/*
 * Sets up a tutorial race by toggling traffic spawning and turning off cop cars, the helicopter
 * and roadblocks when spawnCops is false. While enabled, it also flags every continue-race screen
 * that is shown as a tutorial screen.
 */
using UnityEngine;

public class METutorialPreSetup : MonoBehaviour
{
    public bool spawnTraffic;
    public bool spawnCops;

    void Start()
    {
        LBTrafficGenerator.Instance.isActive = spawnTraffic;
        if (!spawnCops)
        {
            CopCarSpawnController.instance.enabled = false;
            CopHelicopterAI.instance.isActive = false;
            CopsRoadBlockController.instance.enabled = false;
        }
    }

    void OnEnable()
    {
        MEContinueRace.OnShow += OnContinueRaceShow;
    }

    void OnDisable()
    {
        MEContinueRace.OnShow -= OnContinueRaceShow;
        // Clears the flag on the last screen seen, so it behaves normally after this component is
        // disabled.
        if (meContinueRaceInstance != null)
        {
            meContinueRaceInstance.isTutorial = false;
        }
    }

    private MEContinueRace meContinueRaceInstance;

    void OnContinueRaceShow(MEContinueRace instance)
    {
        instance.isTutorial = true;
        meContinueRaceInstance = instance;
    }
}
