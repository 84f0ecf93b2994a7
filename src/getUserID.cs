/*
 * Appends the device's unique identifier to the label's existing text, once, on Start.
 */
using UnityEngine;

public class getUserID : MonoBehaviour {
	UILabel label;

	void Start () {
		label = GetComponent<UILabel>();
		label.text += SystemInfo.deviceUniqueIdentifier;
	}

	void Update () {
	}
}
