/*
 * Binds a UISwitcher to the sound-effects setting: enabling loads the current setting into the
 * switcher, and switcher changes write back through FxOn to SoundManager.
 */
using UnityEngine;



public class FXSwitcher : MonoBehaviour
{
	bool fxOn;

	public UISwitcher swithcer;

	public bool FxOn
	{
		get
		{
			return fxOn;
		}
		set
		{
			fxOn = value;
			SoundManager.GetInstance().TurnFX(fxOn);
		}
	}
	
	void Awake()
	{
		swithcer.OnChanged += delegate(UISwitcher obj)
		{
            FxOn = swithcer.State;
		};
	}
	
	void OnEnable ()
	{
		// Sets the field, not the property, so enabling does not call TurnFX.
		fxOn = SoundManager.GetInstance().enableSFX;
		swithcer.StartState = fxOn;
	}

    void OnClick()
    {
        if (swithcer.tap == null)
        {
            swithcer.State = !swithcer.State;
        }
    }
	
}
