/*
 * Shows or hides the wheel container, keeping a UISwitcher and the handlingVisible preference in
 * step; clicks flip it.
 */
using UnityEngine;

public class WheelSwitcherOnOff : MonoBehaviour 
{
	bool fxOn = false;
	
	public bool FxOn {
		set {
			fxOn = value;
			
			swithcer.State = fxOn;
			if (fxOn)
			{
				if (wheelContainer != null)
				{
					wheelContainer.SetActive(true);
				}
			}
			else
			{
				if (wheelContainer != null)
				{
					wheelContainer.SetActive(false);
				}
			}
			
			int handlingVisible = fxOn ? 1 : 0;
			PlayerPrefs.SetInt("handlingVisible", handlingVisible);			
		}
		get {
			return fxOn;
		}
	}

	public UISwitcher swithcer = null;
	public GameObject wheelContainer;

	
	void OnEnable()
	{
		// A missing key defaults to 1, so the container starts visible.
		int handlingRight = PlayerPrefs.GetInt("handlingVisible", 1);
		FxOn = handlingRight == 1;
	}
			
	void OnClick()
	{
		FxOn = !FxOn;
	}
}
