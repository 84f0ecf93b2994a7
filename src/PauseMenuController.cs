/*
 * Freezes play while the pause menu is active by zeroing the time scale and marking the player car
 * manager and current race paused. Visibility changes are broadcast through OnVisibleChange.
 */
using UnityEngine;
using DataModel;
using System;

public class PauseMenuController : MonoBehaviour {

	public static Action<bool> OnVisibleChange = delegate(bool isVisible) {};
	public GameObject countdownController;

	void OnEnable()
	{
		Time.timeScale = 0;
		PlayerCarManager.GetInstance().gameIsPaused = true;
		IRace cr = DataOwnerSample.DataModel.RaceManager.CurrentRace;
		if( cr != null ) cr.Paused = true;
		OnVisibleChange( true );
	}

	void OnDisable()
	{
		OnClickContinue();
	}
	
	void OnClickContinue()
	{
		// Returns early when no data model exists, leaving the menu active.
		if( DataOwnerSample.DataModel == null )
		{
			return;
		}

		IRace cr = DataOwnerSample.DataModel.RaceManager.CurrentRace;

		if( cr != null ) cr.Paused = false;
		gameObject.SetActive( false );
		countdownController.SetActive(true);
		
		OnVisibleChange( false );
	}
}
