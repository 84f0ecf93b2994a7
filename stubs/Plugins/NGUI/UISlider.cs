// Stand-in for NGUI's UISlider: a value from 0 to 1. A change (or a forced update) is sent to
// eventReceiver as functionName(float), as the game's MEControlLeftRight.OnChange expects.
using UnityEngine;

public class UISlider : MonoBehaviour
{
	public GameObject eventReceiver;
	public string functionName = "OnSliderChange";

	float mValue = 1f;

	public float sliderValue
	{
		get { return mValue; }
		set { Set(value, false); }
	}

	public void Set(float val, bool forceUpdate)
	{
		val = Mathf.Clamp01(val);
		if (!forceUpdate && mValue == val) return;
		mValue = val;

		if (eventReceiver != null && !string.IsNullOrEmpty(functionName))
		{
			eventReceiver.SendMessage(functionName, mValue, SendMessageOptions.DontRequireReceiver);
		}
	}
}
