/*
 * Sets PlayerCarManager's gameIsPaused to setValue on a click or a tap from tap, which is listened
 * to only while enabled, provided a manager instance exists.
 */
using UnityEngine;

public class setGamePauseOnClick : MonoBehaviour {
	public TBTap tap;
	public bool setValue = true;
	
	public void OnEnable(){
		if(tap != null)
			tap.OnTap += OnTap;
	}
	public void OnDisable()
	{
		if(tap != null)
			tap.OnTap -= OnTap;
	}
	void OnClick(){OnTap(null);}

	void OnTap(TBComponent a)
	{
        if (PlayerCarManager.GetInstance() != null)
            PlayerCarManager.GetInstance().gameIsPaused = setValue;
	}
}
