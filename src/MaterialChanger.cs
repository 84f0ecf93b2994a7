/*
 * A component whose Start and Update methods do nothing.
 */
using UnityEngine;

public class MaterialChanger: MonoBehaviour {
	void Start () {
	    
	}
	
	void Update () {
	
	}
}
