/*
 * Runs the active mission during a race: static fields hold the chosen map, mission and
 * complexity, and a per-frame timer feeds that complexity until it reports failure or completion.
 * Awake stores the instance, and Init or Reset must run after it because they write to that
 * instance; Update stays idle until Init sets the flag. Gameplay code reports progress through the
 * static register methods, which update the complexity and refresh every registered in-game UI. On
 * an outcome the race is stopped, a result window is shown and the result goes to statistics.
 */
using System;
using System.Collections.Generic;
using DataModel.DataSpace;
using UnityEngine;

public class MEMissions : MonoBehaviourExt
{
	public MEMapsInfo mapsInfo;

	private static Type _type;
	public MEMissionsUIEndWindow missionFailedWindow = null;
	public MEMissionsUIEndWindow missionCompletedWindow = null;

	public static MEMapInfo mapInfo;
	public static MEMapInfo.Mission currentMission;
	public static MEMapInfo.ComplexityLevel currentComplexityLevel;
	public static MEMapInfo.Mission.Complexity currentComplexity;

	private float timer;
	private bool inited;

    /// <summary>
    /// Static, so registrations outlive any one instance; a UI that never unregisters stays in the
    /// list and keeps receiving updates.
    /// </summary>
    private static List<MEMissionUIGame> uiGame = new List<MEMissionUIGame>();
	
	private static MEMissions instance;

	#region Properties

	public static Type type
	{
		get
		{
			return _type;
		}
		set
		{
			_type = value;
		}
	}

	#endregion
	
	/// <summary>
	/// Free ride has no mission, so nothing is cleared; otherwise the complexity's progress is
	/// reset and the timer restarts through Init.
	/// </summary>
	public static void Reset()
	{
		if (type == Type.FreeRide)
		{
			return;
		}	
		currentComplexity.Reset();
		Init();
	}

    public static void Init()
	{
        instance.inited = true;
		instance.timer = 0;
	}	
	
	public static MEMapsInfo GetMapsInfo()
	{
		return instance.mapsInfo;
	}
	
    public void Awake()
	{
        timer = 0;
		inited = false;
		instance = this;
	}
	
	private static void UpdateUI()
	{
		if (uiGame != null)
		{
			foreach (var ui in uiGame)
			{
				currentComplexity.UpdateUI(ui);
			}
		}
	}
	
	public void Update()
	{
		if (!inited)
			return;
		if (type == Type.FreeRide)
		{
			return;		
		}
        if (DataOwnerSample.DataModel.RaceManager.CurrentRace == null)
		{
			return;
		}		
		if (PlayerCarManager.GetInstance() == null)
		{
            return;			
		}
		if (PlayerCarManager.GetInstance().gameIsPaused)
		{
            return;			
		}
		
		// The timer only grows on frames that pass the checks above, so paused time or time
		// without a race never counts toward the mission.
		float deltaTime = TimeController.deltaTime;
		timer += deltaTime;

		currentComplexity.SetTime(timer);

        UpdateUI();

		// Failure is checked before completion, so a frame where both hold counts as a failure.
		if (currentComplexity.IsFailed())
		{
			DataOwnerSample.DataModel.RaceManager.CurrentRace.Stop();
			DataOwnerSample.DataModel.RaceManager.StopRace();
            
			// For every car except this one, failures are counted per map and complexity level in
			// PlayerPrefs; on the third failure a new-car hint window is shown and the count
			// returns to 0, so counts run 1, 2, 3, then 0.
			if (DataOwnerSample.DataModel.Garage.CurrentCar.CarId != CarId.Pagani_Huayra)
			{
				string missionKey = "MEMissions."+ mapInfo.mapId.ToString() + "." + currentComplexityLevel.ToString() + ".failedCount";
				PlayerPrefs.SetInt(missionKey, PlayerPrefs.GetInt(missionKey, 0) + 1);
				int failedCount = PlayerPrefs.GetInt(missionKey);
				if (failedCount >= 3)
				{
					MENewItemUnlockedWindow.ShowText(Localization.Localize("Help.NewCar.Caption"), Localization.Localize("Help.NewCar.Text"), "Question", null);
					PlayerPrefs.SetInt(missionKey, 0);
				}
			}
			
			ViewFailed();
            MEStatistic.Missions.End(mapInfo.mapId, currentMission.id, currentComplexityLevel, CarController.times, false);
			return;
		}
		else if (currentComplexity.IsCompleted())
		{
			DataOwnerSample.DataModel.RaceManager.CurrentRace.Stop();
			DataOwnerSample.DataModel.RaceManager.StopRace();
			currentMission.SetCompleted(StartRaceTrackOnClick.raceToStartMapId, currentComplexityLevel);
			ViewCompleted();
            MEStatistic.Missions.End(mapInfo.mapId, currentMission.id, currentComplexityLevel, CarController.times, true);
			return;
		}
	}
	
	#region Utilites

	private void ViewFailed()
	{
		missionFailedWindow.Show();
	}

	private void ViewCompleted()
	{
		missionCompletedWindow.Show();
	}
	
	/// <summary>
	/// Unlike the register methods below, this passes the id straight to AddProgress without
	/// matching it against the current tasks.
	/// </summary>
	public static bool StartRegister( MEMapInfo.Mission.Complexity.Task.Id id, int count = 1 )
	{
		if (currentComplexity == null)
		{
			return false;
		}
		bool res = currentComplexity.AddProgress(count, id);
		UpdateUI();
		return res;
	}

	public static bool StartRegisterAbsolute( MEMapInfo.Mission.Complexity.Task.Id id, int count )
	{
		if (currentComplexity == null)
		{
			return false;
		}
		// The id must match the main task or, when the second task is valid, the second task; any
		// other id is ignored and false is returned.
		if (currentComplexity.task.id != id)
		{
			if (!currentComplexity.secondTask.IsValid() || currentComplexity.secondTask.id != id)
			{
				return false;
			}
		}
		bool res = currentComplexity.SetProgress(count, id);
		UpdateUI();
		return res;
	}
	
	public static void ResetRegister( MEMapInfo.Mission.Complexity.Task.Id id )
	{
		if (currentComplexity == null)
		{
			return;
		}
		if (currentComplexity.task.id != id)
		{
			if (!currentComplexity.secondTask.IsValid() || currentComplexity.secondTask.id != id)
			{
				return;
			}
		}
		currentComplexity.Reset(id);
		UpdateUI();
	}

	public static bool EndRegister( MEMapInfo.Mission.Complexity.Task.Id id )
	{
		if (currentComplexity == null)
		{
			return false;
		}
		if (currentComplexity.task.id != id)
		{
			if (!currentComplexity.secondTask.IsValid() || currentComplexity.secondTask.id != id)
			{
				return false;
			}
		}
		bool res = currentComplexity.EndProgress(id);
		UpdateUI();
		return res;
	}

	public static void RegisterUI( MEMissionUIGame uiGame )
	{
		MEMissions.uiGame.Add(uiGame);
	}

	public static void UnregisterUI( MEMissionUIGame uiGame )
	{
		MEMissions.uiGame.Remove(uiGame);
	}

	#endregion

	public enum Type
	{
		FreeRide,
		Campaign,
		Train
	}
}
