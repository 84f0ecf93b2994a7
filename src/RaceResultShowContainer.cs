/*
 * Shows the container only when a saved race result exists for
 * StartRaceTrackOnClick.raceToStartMapId. Init is not a Unity callback, so other code must call
 * it.
 */
using DataModel;
using DataModel.DataSpace;
using UnityEngine;

public class RaceResultShowContainer : MonoBehaviourExt {

	public GameObject container;

	// Use this for initialization
	public void Init() {
		var result = MERaceResult.LoadFromPrefs(StartRaceTrackOnClick.raceToStartMapId);
		if (result == null) {
			container.SetActive(false);
		} else {
			container.SetActive(true);
		}
	}
}
