/*
 * Spins a hidden helper object about its Z axis each frame and writes its rotation, as a matrix,
 * into the "_Rotation" property of every listed material, so they all share one turning angle.
 */
using UnityEngine;
using System.Collections.Generic;

public class vectorSet : MonoBehaviour {

	public static vectorSet instance;
	public List<Material> mats;
	public Vector3 vector = new Vector3(0,0,-1);
	public bool useCommonSpeed = true;
	public bool wrap = true;
	public float time;
	GameObject objUp;
	// Use this for initialization
	void Awake(){
		TalkingDataGA.OnStart("YOUR_TALKINGDATA_APP_ID","YOUR_CHANNEL_ID");
		TDGAAccount.SetAccount (TalkingDataGA.GetDeviceId()+"YOUR_CHANNEL_ID" );
	}
	void Start () {
		if( mats == null ){
			mats = new List<Material>();
		}
		instance = this;
		objUp = new GameObject("v_indicator");

	}
	
	// Update is called once per frame
	void Update () {
		// Degrees for this frame: with vector.z = -1 and a traffic speed of 6, this gives -1 × 6 /
		// 3 = -2 degrees per second of frame time.
		float an = Time.deltaTime * vector.z;
		if(  useCommonSpeed ){
			an *= LBTrafficGenerator.Instance.currentCarSpeed/3f;
		}
		objUp.transform.Rotate(new Vector3(0,0,1),an);
		Quaternion q = objUp.transform.rotation;
		// Zero translation and unit scale leave a pure rotation matrix.
		Matrix4x4 m = Matrix4x4.TRS(Vector3.zero,q,new Vector3(1,1,1));
		foreach( Material mat in mats){
			mat.SetMatrix("_Rotation",m);
		}
	}
}
