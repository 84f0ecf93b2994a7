/*
 * Fades in a loading screen when enabled, then shows one info panel and the picture of the map for
 * the race about to start.
 */
using UnityEngine;

public class MELoader : MonoBehaviourExt
{
	public ME.Tweener tweener;

	public float duration;

	public UIAlphaPanels alpha;

	public UITexture mapPicture;

	public Texture2D background;

	public MEMapsInfo mapsInfo;

	public GameObject leaderboardContainer;

	public GameObject missionsContainer;

	public GameObject noRaceContainer;

	public MELoader()
	{
		this.duration = 1f;
		return;
	}

	public void  OnEnable()
	{
		// Tweens alpha from its current value to 1 over duration seconds, linearly, tagged with
		// this component.
		tweener.addTween(this.alpha, this.duration, this.alpha.alpha, 1f).tag(this).ease(ME.Ease.Linear);
		this.noRaceContainer.SetActive(false);
		this.leaderboardContainer.SetActive(false);
		this.missionsContainer.SetActive(false);
		// Without a data model all three containers stay hidden and the map picture keeps its
		// previous texture.
		if (DataOwnerSample.DataModel == null)
		{
			return;
		}
		if (DataOwnerSample.DataModel.RaceManager.CurrentRace == null)
		{
			this.noRaceContainer.SetActive(true);
		}
		else if (MEMissions.type == 0)
		{
			this.leaderboardContainer.SetActive(true);
		}
		else
		{
			this.missionsContainer.SetActive(true);
		}
		// NoMap falls back to the plain background texture.
		if (StartRaceTrackOnClick.raceToStartMapId == DataModel.DataSpace.MapId.NoMap)
		{
			this.mapPicture.mainTexture = this.background;
		}
		else
		{
			this.mapPicture.mainTexture = this.mapsInfo.GetMapPicture(StartRaceTrackOnClick.raceToStartMapId);
		}
	}

	
}
