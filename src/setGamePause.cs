/*
 * Sets PlayerCarManager's gameIsPaused to setValue on a click or a finger-down from tb, which is
 * listened to only while enabled. It does nothing when no manager instance exists.
 */
using UnityEngine;

public class setGamePause : MonoBehaviour {
	public TBFingerDown tb;
	public bool setValue = true;
	
	public void OnEnable(){
		if(tb != null)
            tb.OnFingerDown += OnDown;
	}
	public void OnDisable()
	{
		if(tb != null)
            tb.OnFingerDown -= OnDown;
	}
	void OnClick(){OnDown(null);}

	void OnDown(TBComponent a)
	{
        if (PlayerCarManager.GetInstance() != null)
            PlayerCarManager.GetInstance().gameIsPaused = setValue;
	}
}
