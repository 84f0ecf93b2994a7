using UnityEngine;

public class renbemex : MonoBehaviour {
    public GameObject gift;
	// Use this for initialization
	void Start () {
	
	}

    void OnClick()
    {
       
        // The panel stays hidden once gift holds 1, which billing result 007 sets.
        if (PlayerPrefs.GetInt("gift")==1)
        {
            gift.gameObject.SetActive(false);
        }
        else
        {
            gift.gameObject.SetActive(true);
        
        }
    }
	// Update is called once per frame
	void Update () {
	
	}
}
