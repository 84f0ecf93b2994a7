/*
 * Shows or hides HUD objects by game mode when enabled: on the tutorial map it only activates the
 * tutorial object and leaves both sets untouched; in campaign it shows the campaign set and hides
 * the free-ride set, and in any other mode does the reverse. Awake exposes the latest instance
 * statically.
 */
using UnityEngine;

public class MEModeHideShow : MonoBehaviourExt
{
	public GameObject tutorial = null;
	public GameObject[] showInCampaign = null;
	public GameObject[] showInFreeRide = null;
	
	public static new MEModeHideShow instance
	{
		get;
		private set;
	}

	void Awake()
	{
        instance = this;
	}
	
    public void Disable()
	{
		foreach (var gameObject in showInCampaign)
		{
			gameObject.SetActive(false);
		}
		foreach (var gameObject in showInFreeRide)
		{
			gameObject.SetActive(false);
		}
        if (tutorial != null)
        {
            tutorial.SetActive(false);
        }
	}
	
	public void OnEnable()
	{
		// Reads static mission state, so MEMissions.mapInfo must be set before this component is
		// enabled.
		if (MEMissions.mapInfo.mapId == DataModel.DataSpace.MapId.Tutorial)
		{
			if (tutorial != null)
			{
				tutorial.SetActive(true);
			}
			return;
		}
		
		if (showInCampaign != null)
		{
			if (MEMissions.type == MEMissions.Type.Campaign)
			{
				foreach (var gameObject in showInCampaign)
				{
					gameObject.SetActive(true);
				}
			}
			else
			{
				foreach (var gameObject in showInCampaign)
				{
					gameObject.SetActive(false);
				}
			}
		}
		if (showInFreeRide != null)
		{
			// Train is handled like free ride here, since only Campaign is tested.
			if (MEMissions.type == MEMissions.Type.Campaign)
			{
				foreach (var gameObject in showInFreeRide)
				{
					gameObject.SetActive(false);
				}
			}
			else
			{
				foreach (var gameObject in showInFreeRide)
				{
					gameObject.SetActive(true);
				}
			}
		}
	}
}
