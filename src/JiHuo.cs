using UnityEngine;

/// <summary>
/// Polled every frame; only the key's presence counts, never its stored value.
/// </summary>
public class JiHuo : MonoBehaviour {
public static bool jihuo;
	// Use this for initialization
	void Start () {
        
	}
	
	// Update is called once per frame
	void Update () {
		
        bool has = PlayerPrefs.HasKey("FuFeiScreess");
        if (has)
        {
            jihuo = true;
        }
        else
        {
            jihuo = false;
        }

    }
}
