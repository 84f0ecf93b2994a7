/*
 * On each enable, shows CarController.LastRaceCashEarned in the UILabel on the same GameObject.
 */
using UnityEngine;

public class getRaceTotalCash : MonoBehaviour {

	void OnEnable () {
        GetComponent<UILabel>().text = CarController.LastRaceCashEarned.ToString();
	}
}
