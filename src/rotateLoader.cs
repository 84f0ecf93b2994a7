using UnityEngine;


/// <summary>
/// perform client anim
/// </summary>
public class rotateLoader : MonoBehaviour {
	
	public Vector3 speed;
	
	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		
		// Turns at a constant number of degrees per second in scaled time.
		transform.Rotate(speed*Time.deltaTime);
	}
}
