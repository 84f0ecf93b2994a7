using UnityEngine;




/// <summary>
/// perform client anim
/// </summary>
public class rotate : MonoBehaviour {
	
	public Vector3 speed;
	public bool simpleMode;
	
	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		// The non-simple mode scales by traffic speed divided by 10 and needs
		// LBTrafficGenerator.Instance.
		if(!simpleMode)
		transform.Rotate(speed*Time.deltaTime*LBTrafficGenerator.Instance.currentCarSpeed/10f);
		else
			transform.Rotate(Time.deltaTime*speed);
	}
}
