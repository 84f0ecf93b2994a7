/*
 * Lights the first N star buttons for a rating N, starting at 3, and passes the rating to the
 * popup.
 */
using UnityEngine;

public class RateUsStars : MonoBehaviourExt
{
	public RateUsPopup popup;
	public RateUsButton[] buttons;

	public void Start()
	{
		SetValue(3);
	}

	public void SetValue(int value)
	{
		// Without a popup the buttons are not updated either.
		if(popup == null) { return; }

		popup.SetValue(value);

		for(int i = 0, length = buttons.Length; i < length; ++i)
		{
			// Buttons are lit by index, e.g. value 3 lights indices 0 to 2.
			if(i < value)
			{
				buttons[i].SetActive();
			}
			else
			{
				buttons[i].SetInactive();
			}
		}
	}
}
