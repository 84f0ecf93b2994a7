using UnityEngine;

/// <summary>
/// Always deactivates its own object as soon as Start runs.
/// </summary>
public class HiddenAll : MonoBehaviour {

	// Use this for initialization
	void Start () {
		this.gameObject.SetActive(false);
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
