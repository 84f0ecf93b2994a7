/*
 * One star of the rating control, shown dimmed when enabled and reporting its value to RateUsStars
 * when clicked.
 */
using UnityEngine;

public class RateUsButton : MonoBehaviourExt
{
	public RateUsStars main;
	public UITexture texture;
	public int value;

	public void OnEnable()
	{
		SetInactive();
	}
	
	public void SetActive()
	{
		texture.alpha = 1;
	}

	public void SetInactive()
	{
		texture.alpha = 0.4f;
	}

	public void OnClick()
	{
		main.SetValue(value);
	}

}
