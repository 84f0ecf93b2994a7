using UnityEngine;

public class judge : MonoBehaviour {

public GameObject obj1;
public GameObject obj2;

	// Use this for initialization
	void Start () {

		// Shows obj1 when the saved "BWM" value is 0 and obj2 when it is 1; any other value shows
		// neither.
		if(PlayerPrefs.GetInt("BWM")==0){
		
		obj1.SetActive(true);

		}
		if(PlayerPrefs.GetInt("BWM")==1){
			
			obj2.SetActive(true);
			
	}

}



	// Update is called once per frame
	void Update () {
	
	}
}
