using System;
using UnityEngine;

public class LeaderboardUserController : MonoBehaviourExt {
    [SerializeField]
    UILabel prizeFundLabel;

    public ME.Tweener tweener;
    public UITexture mapInfoPicture;
    public bool isPopWindow = true;

    DataModel.DataSpace.MapId mapId = DataModel.DataSpace.MapId.NoMap;

    public void Hide() {
        if (isPopWindow) {
			// Cancel any slide still running under this tag so two tweens never move the panel at
			// once.
			tweener.removeTweens(this);
            tweener.addTween( transform, 0.7f, transform.localPosition, new Vector3( 700f, transform.localPosition.y, transform.localPosition.z ) )
				.ease(ME.Ease.InOutBounce).tag(this);
        }
        else {
            //  do not required animation logic, 
            //      but you can hides some additional objects if required
        }
        // Clearing the id lets the next Open of the same map show the panel again.
        mapId = DataModel.DataSpace.MapId.NoMap;
    }

    public void Show()
    {
        Open(StartRaceTrackOnClick.raceToStartMapId, StartRaceTrackOnClick.raceToStartSceneName);
    }

    // Returns true if leaderboardController successfully open, 
    //      if it was already displayed then returns false
    public bool Open(DataModel.DataSpace.MapId newMapId, string levelName) {
		// Opening the map that is already shown, while in RaceMapMenu, acts as a toggle: it pops
		// the window pushed below, slides out and returns false. In other scenes the same map is
		// shown again.
		if (newMapId == mapId && Application.loadedLevelName == "RaceMapMenu") {
            if (isPopWindow) {
                WindowsStack.PopWindow(false);
            }
            Hide();
            return false;
        }

        if (mapInfoPicture != null) {
			mapInfoPicture.mainTexture = Resources.Load("Maps/" + newMapId.ToString()) as Texture2D;
        }

        if (isPopWindow) {
			tweener.removeTweens(this);
            tweener.addTween( transform, 0.7f, transform.localPosition, new Vector3( 0f, transform.localPosition.y, transform.localPosition.z ) )
                .ease(ME.Ease.InOutBounce).tag(this);

            WindowsStack.PushWindow(gameObject, false);
        }
        else {
            //  do not required animation logic, 
            //      but you can shows some additional objects or hide some objects if required
        }

        // Set before UpdatePrizeFund, which reads mapId.
        mapId = newMapId;

        // Update all dynamic data
        UpdatePrizeFund();

        return true;
    }

    public void UpdatePrizeFund() {
        if (prizeFundLabel != null) {
            // Groups digits by three with spaces, e.g. 1234567 gives "1 234 567". Small values
            // keep the format's spaces in front, hence Trim.
            prizeFundLabel.text = DataOwnerSample.DataModel.RaceManager.StandartRaceLeaderBoard.PrizeFund( mapId ).ToString( "### ### ##0" ).Trim();
        }
    }
}
