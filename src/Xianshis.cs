using UnityEngine;

public class Xianshis : MonoBehaviour {
public GameObject aa;
	// Use this for initialization
	void Start () {
	
	}

    /// <summary>
    /// Called on click; only ever shows aa, never hides it.
    /// </summary>
    void OnClick()
    { 
    aa.SetActive(true);
    }
}
