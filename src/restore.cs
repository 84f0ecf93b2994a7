using UnityEngine;

public class restore : MonoBehaviour {
	public GameObject aa;
	// Use this for initialization
	void Start () {
		// Hides aa once at startup; an unassigned reference is skipped.
		if(aa)
		{
		aa.SetActive(false);
		}
	}

	
	// Update is called once per frame
	void Update () {
		
	}
}
