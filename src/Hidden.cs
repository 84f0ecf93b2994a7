using UnityEngine;

/// <summary>
/// Deactivates its own object at start only when the loaded scene is named exactly "RaceMapMenu".
/// </summary>
public class Hidden : MonoBehaviour {

	// Use this for initialization
	void Start () {
		string LevelName = Application.loadedLevelName;
		if (LevelName == "RaceMapMenu") {
			this.gameObject.SetActive(false);
		}
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
