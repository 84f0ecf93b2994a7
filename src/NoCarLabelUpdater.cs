/*
 * On enable, puts the selected race's car class number plus one into the localized "noAutoLabel"
 * text, so class 0 shows 1.
 */
using UnityEngine;

public class NoCarLabelUpdater : MonoBehaviour {

	public UILabel label;
	
	private void OnEnable() {
		var classNum = (byte)StartRaceTrackOnClick.raceToStartClassOfCar + 1;
		var locString = string.Format(Localization.Localize("noAutoLabel"), classNum);
		label.text = locString;
	}
}
