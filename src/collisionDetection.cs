/*
 * Disables this object's collider when a rewind starts and enables it again when the rewind ends.
 */
using DataModel;
using UnityEngine;

public class collisionDetection : MonoBehaviour {
	
	public GameObject trafficSoundTrigger;
	public IRace _race;
	
	public float scoresMultiplier = 5;
	
	// Use this for initialization
	void Start () {
	}
	
	void OnRewindStarts(){
		collider.enabled = false;
	}
	
	void OnRewindEnds(){
		collider.enabled = true;
	}
	
	void OnTriggerEnter(Collider other){
	}
}
