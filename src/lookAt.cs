using UnityEngine;


public class lookAt : MonoBehaviour {
	public GameObject target;
 
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
		// Turns to face target every frame, so target must be set.
		transform.LookAt (target.transform);
	}
}
