/*
 * A track button that, on click, copies its race mode, map, required car class, leaderboard type
 * and offer id into static fields that other screens read to start the race. On Start it shows a
 * locked, tournament or normal state for the track. IsClassOk is the shared check that the current
 * garage car meets a class.
 */
using DateTime = System.DateTime;
using DataModel;
using DataModel.DataSpace;
using UnityEngine;

[AddComponentMenu("NGUI/Examples/Load Level On Click")]
public class StartRaceTrackOnClick : MonoBehaviour
{
    public static string raceToStartSceneName;
    public static RaceMode raceToStartRaceMode;
    public static MapId raceToStartMapId;
    public static ClassId raceToStartClassOfCar;
    public static MELeaderboardController.Type raceToStartLBType;
    public static int raceToStartOfferId;
    public static MELeaderInfoBotsList.BotList currentBots;

    public UILabel nameLabel;
    public RaceMode raceMode;
    public string SceneName;
    public MapId _mapId;
    public MELeaderboardController.Type lbType;
    public ClassId classOfCar;
    public GameObject lockedObject;
    public GameObject activeObject;
    public GameObject activeObjectTournament;
    public UILabel cashLabel;
    public WUIDraggablePanel dragPanel;
    public int needOfferToGWC = -1;

    public Vector2 globalMapOffset = Vector2.zero;

    public static bool IsClassOk(ClassId needed)
    {
        if (DataOwnerSample.DataModel == null 
            || DataOwnerSample.DataModel.Garage == null)
        {
            return false;
        }

        ClassId haveClass = DataOwnerSample.DataModel.Garage.CurrentCar.Class.ClassId;

        // Compares enum values, so any class declared at or above the needed one passes; it
        // returns false when the data model or garage is absent.
        return haveClass >= needed;
    }

    public void OnClick()
    {
        // A true result from the offer check stops the click before anything is stored.
        if (OfferCheck.Check(gameObject))
        {
            return;
        }

        if (!enabled)
            return;
        
        Debug.LogError("MAP ID: " + _mapId);
        raceToStartRaceMode = raceMode;
        raceToStartMapId = _mapId;
        raceToStartClassOfCar = classOfCar;
        raceToStartLBType = lbType;
        raceToStartOfferId = needOfferToGWC;
        
        if (dragPanel != null)
        {
            
            dragPanel.SetValue(globalMapOffset, true, null);
        }
        
        // An empty SceneName keeps the previously stored scene, while the other selections are
        // still overwritten.
        if (string.IsNullOrEmpty(SceneName))
            return;
            
        raceToStartSceneName = SceneName;
    }

    void Start()
    {
        if (DataOwnerSample.DataModel == null)
            return;
        if (_mapId == MapId.Tutorial)
            return;
        bool classNeeded = IsClassOk(classOfCar);
        IRaceManager RManager = DataOwnerSample.DataModel.RaceManager;
        bool raceRecordExist = RManager.StandartRaceLeaderBoard.GetMyBestResult(_mapId) != 0;
        lockedObject.SetActive(false);
        activeObject.SetActive(false);
        activeObjectTournament.SetActive(false);
        // Exactly one state object ends up shown: locked if the class is too low, tournament once
        // a nonzero best result exists, otherwise the plain active one.
        if (classNeeded == false)
        {
            lockedObject.SetActive(true);
        }
        else if (raceRecordExist)
        {
            activeObjectTournament.SetActive(true);
        }
        else
        {
            activeObject.SetActive(true);
        }
        cashLabel.text = "x" + RManager.GetFactor(_mapId);
    }
}
