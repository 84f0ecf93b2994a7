using UnityEngine;

public class Uiroot : MonoBehaviour {
	public Uiroot(){
	}
	
	void Start () {
		// Compared against the scene name, so renaming the scene silently breaks this check.
		string mapname = Application.loadedLevelName;
		if(mapname=="RaceMapMenu"){
			
		}
	}
	
	// Update is called once per frame
	void Update () {	
	}
}
