using UnityEngine;

public class jihuofufei : MonoBehaviour {
public GameObject aa;
	// Use this for initialization
	void Start () {

        // GetInt returns 0 for a missing key, so aa shows until a non-zero value is stored; read
        // once at Start.
        if (PlayerPrefs.GetInt("FuFeiScreess") == 0)
        {
            aa.SetActive(true);
            Debug.Log("11111111="+PlayerPrefs.GetInt("FuFeiScreess"));

        }
        else
        {
            aa.SetActive(false);
            Debug.Log("222222222222=" + PlayerPrefs.GetInt("FuFeiScreess"));

        }
        
	}
	
	// Update is called once per frame
	void Update () {
	    
        
	}
}
