/*
 * Starts a race from the currently selected track through a short pre-race sequence. The
 * scene-placed instance registers itself as a static singleton in Awake. The static entry points
 * start PreRace only when a race scene name has been chosen, and PreRace pauses the player car and
 * turns off collisions before asking the race manager to start the race with the chosen map, mode
 * and current car. On success a second coroutine waits, restores play and switches to the loading
 * scene with the target scene set. Every failure path calls ResumePlay to undo the pause instead.
 */
using System;
using System.Collections;
using System.Linq;
using DataModel;
using DataModel.DataSpace;
using UnityEngine;
using Debug = UnityEngine.Debug;
using Application = UnityEngine.Application;

public class MissionObserver : MonoBehaviour
{
    public static MissionObserver Instance { get; private set; }

    private void Awake()
    {
        Instance = this;
    }

    public AudioClip fuelSoundClip;
    public AudioClip engineSoundClip;

    /// <summary>
    /// Counts every mission whose status is anything other than Active, so finished and failed
    /// missions both count.
    /// </summary>
    public static int CompletedMissionsCount
    {
        get
        {
            return DataOwnerSample.DataModel.MissionManager.Missions.Count(mission => mission.Status != MissionStatus.Active);
        }
    }

    public static IMission UncompletedMission
    {
        // First throws when no mission is Active, so callers need at least one unfinished mission.
        get { return DataOwnerSample.DataModel.MissionManager.Missions.First(mission => mission.Status == MissionStatus.Active); }
    }

    private static int call;
    /// <summary>
    /// Returns true only while exactly one mission is still uncompleted, and then only on every
    /// fifth such call. With 4 of 5 completed, call goes 1, 2, 3, 4, 0, so only the fifth call
    /// returns true; calls made while the count does not match leave the counter untouched.
    /// </summary>
    private static bool CheckMissionCount()
    {
        var missions = DataOwnerSample.DataModel.MissionManager.Missions.Length;
        if (CompletedMissionsCount + 1 != missions)
        {
            return false;
        }

        call = (call + 1)%5;
        return call == 0;
    }

    public static FuelDataModelObserver fuelObserver;
    public static MEMissionsWindow refillWindow;

    public static GameObject buyMissionGameObject;

    public static void ShowMissionBuyOrStartRace()
    {
        Instance.StartMissionWithoutWindow();
    }

    #region StratRace (for tutorials)
    public static void StartRace()
    {
        Instance.StartMissionWithoutWindow();
    }
    #endregion

    public void StartMissionWithoutWindow()
    {
        if (!String.IsNullOrEmpty(StartRaceTrackOnClick.raceToStartSceneName))
        {
            StartCoroutine(PreRace(0.2f));
        }
    }

    #region preRace without window
    private IEnumerator PreRace(float time)
    {
        if (PlayerCarManager.GetInstance() != null)
        {
            PlayerCarManager.GetInstance().gameIsPaused = true;
        }

        CarController.collisionDetection = false;
        // Scaled time must run, or the WaitForSeconds below would never finish while the game is
        // paused.
        Time.timeScale = 1f;
        NGUITools.PlaySound(fuelSoundClip, 1f, 1f);
        yield return new WaitForSeconds(time);



        IRaceManager raceManager = DataOwnerSample.DataModel.RaceManager;
        IRace race = null;
        PurchaseResult result = raceManager.StartRace(StartRaceTrackOnClick.raceToStartMapId, StartRaceTrackOnClick.raceToStartRaceMode, DataOwnerSample.DataModel.Garage.CurrentCar, out race);
        switch (result)
        {
            case PurchaseResult.FailNotEnoughFuel:
                if (refillWindow != null) refillWindow.ShowWindow();
                ResumePlay();
                yield return null;
                yield break;
            case PurchaseResult.Success:
                NGUITools.PlaySound(engineSoundClip, 1f, 1f);
                // Waiting on the nested coroutine keeps PreRace running until the scene load has
                // been requested.
                yield return StartCoroutine(StartRace(0.7f));
                break;
            default:
                ResumePlay();
                yield return null;
                break;
        }

    }
    #endregion

    /// <summary>
    /// Undoes the pause flag and collision switch that PreRace sets, so the player can carry on
    /// after a refused start.
    /// </summary>
    private static void ResumePlay()
    {
        if (PlayerCarManager.GetInstance() != null)
        {
            PlayerCarManager.GetInstance().gameIsPaused = false;
        }
        CarController.collisionDetection = true;
    }

    private IEnumerator StartRace(float time)
    {
        Time.timeScale = 1f;
        yield return new WaitForSeconds(time);

        ResumePlay();
        // LoaderVFX gets its delay and target scene before the intermediate Loading scene is
        // loaded.
        LoaderVFX.delay = 2.5f;
        LoaderVFX.SceneToLoad = StartRaceTrackOnClick.raceToStartSceneName;
        Application.LoadLevel("Loading");
    }
}
