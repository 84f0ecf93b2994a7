using UnityEngine;

public class disableOnStart : MonoBehaviour {

	// Use this for initialization
	void Start () {
		// Active only until its first Start, then turns itself off.
		gameObject.SetActive(false);
	}
	
	// Update is called once per frame
	void Update () {
	}
}
