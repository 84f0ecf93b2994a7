using UnityEngine;

public class alpha : MonoBehaviour {
	public Texture2D blackScreen;
 
	private float fadeOutTimer = 0f;
	public float fadeOutTime = 2f;
 
	// Use this for initialization
	void Start () {
	}
	 
	// Update is called once per frame
	void Update () {
	    //Fade out the blackScreen 
	    if(fadeOutTimer >= 0f && fadeOutTimer < fadeOutTime) fadeOutTimer += Time.deltaTime;
			                                                 
	}
	 
	void OnGUI()
	{
	    //Draw blackscreen while the fade is running
	    if(fadeOutTimer < fadeOutTime)
	    {
	        GUI.Window(-1, new Rect(0, 0, Screen.width, Screen.height), OnBlScr, string.Empty, new GUIStyle());
	        // Kept behind other GUI windows so the overlay never covers them.
	        GUI.BringWindowToBack(-1);
	    }
	    
	}
	
	void OnBlScr(int index)
    {
        // Alpha falls from 1 to 0: one second into a 2-second fade it is 0.5.
        GUI.color = new Color(1, 1, 1, 1 - (fadeOutTimer / fadeOutTime));
        GUI.DrawTexture(new Rect(0, 0, Screen.width, Screen.height), blackScreen, ScaleMode.StretchToFill, true, 0); 
    }

}
