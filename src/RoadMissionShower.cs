/*
 * Pops up a mission notice during the race. Each mission status change from the mission manager
 * fills the view and fades the panel in over fadeTime, holds it, then fades it out. A new change
 * cancels the running sequence and restarts from a transparent panel. Subscription happens in
 * Start and removal in OnDestroy, both skipped without a data model.
 */
using System.Collections;
using System.Collections.Generic;
using DataModel;
using UnityEngine;

public class RoadMissionShower : MonoBehaviour {

	public UIPanel panel;
	public MissionView missionView;
	public float showTime = 1f;
	public float fadeTime = 0.2f;

	// Use this for initialization
	private void Start () {
		var dataModel = DataOwnerSample.DataModel;
		if (dataModel == null) {
			return;
		}

		dataModel.MissionManager.StatusChangedEvent += MissionStatusChanged;
	}
	
	private void OnDestroy() {
		var dataModel = DataOwnerSample.DataModel;
		if (dataModel == null) {
			return;
		}

		dataModel.MissionManager.StatusChangedEvent -= MissionStatusChanged;
	}

	private void MissionStatusChanged(IMission mission) {
		ShowMission(mission);
	}

	private void ShowMission(IMission mission) {
		StopAllCoroutines();
		missionView.Init(mission);
		panel.alpha = 0;
		StartCoroutine(WaitAndTween());
	}

	private IEnumerator WaitAndTween() {
		TweenAlpha.Begin(panel.gameObject, fadeTime, 1);
		// The fade-in runs during this wait, so with showTime 1 and fadeTime 0.2 the fade-out
		// begins after 1.2 s, leaving the panel fully visible for 1 s.
		yield return new WaitForSeconds(showTime + fadeTime);
		TweenAlpha.Begin(panel.gameObject, fadeTime, 0);
	}
}
