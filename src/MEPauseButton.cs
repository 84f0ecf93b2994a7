/*
 * Opens the pause popup on a finger-down or click, except while the continue-race popup is shown
 * or collision detection is off.
 */
using System;
using UnityEngine;

public class MEPauseButton : MonoBehaviour
{
	public TBFingerDown tb;

	public GameObject popup;

	public MEPauseButton()
	{
		return;
	}

	public void  OnEnable()
	{
		if (this.tb != null)
		{
			this.tb.OnFingerDown += new TBComponent.EventHandler<TBFingerDown>(this.OnDown);
		}
		return;
	}

	public void  OnDisable()
	{
		if (this.tb != null)
		{
			// Removing the handler on disable stops re-enabling from attaching a second one.
			this.tb.OnFingerDown -= new TBComponent.EventHandler<TBFingerDown>(this.OnDown);
		}
		return;
	}

	private void  OnClick()
	{
		this.OnDown(null);
		return;
	}

	private void  OnDown(TBComponent a)
	{
		if (DataOwnerSample.Instance.continueRacePopup.shown)
		{
			return;
		}
		if (!CarController.collisionDetection)
		{
			return;
		}
		this.popup.SetActive(true);
		return;
	}

}
