using UnityEngine;

public class Test : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	/// <summary>
	/// NGUI click handler that only logs an error message.
	/// </summary>
	void OnClick(){
		Debug.LogError ("xxx");
	}
}
