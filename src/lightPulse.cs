using UnityEngine;


public class lightPulse : MonoBehaviour {

	public AnimationCurve pulse;
	
	// Use this for initialization
	void Start () {
		// Loop wrap makes the curve repeat over the time since the level loaded.
		pulse.postWrapMode = WrapMode.Loop;
	}
	
	// Update is called once per frame
	void Update () {
		light.intensity = pulse.Evaluate(Time.timeSinceLevelLoad);
	}
}
