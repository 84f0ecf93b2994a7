/*
 * On every enable, passes each mission from the data model's mission manager to the view at the
 * same index.
 */
using UnityEngine;

public class MissionViewController : MonoBehaviour {

	public MissionView[] missionViews;

	public void OnEnable() {
		var missionManager = DataOwnerSample.DataModel.MissionManager;
		var missions = missionManager.Missions;
		// missionViews needs at least as many entries as there are missions.
		for (var i = 0; i < missions.Length; i++) {
			missionViews[i].Init(missions[i]);
		}
	}
}
