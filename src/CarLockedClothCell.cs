/*
 * Handles a tap on the locked cloth slot: it releases and forgets the last clicked car cell, then,
 * while enabled, hides the buy popup and turns the display to the locked cloth car.
 */
using UnityEngine;
using DataModel.DataSpace;

public class CarLockedClothCell : MonoBehaviour
{
	public PopupBuyWindow popup;

	public TBTap tap;

	private void OnEnable()
	{
		tap.OnTap += OnTap;
	}

	private void OnDisable()
	{
		tap.OnTap -= OnTap;
	}

	private void OnTap(TBComponent sender)
	{
		if(CarCell.lastClickedCell != null)
			CarCell.lastClickedCell.releaseCallback();

		CarCell.lastClickedCell = null;

		if (!enabled) 
			return;

		popup.gameObject.SetActive(false);

		CarLoader.instance.circleTurn(CarId.LockedCar_cloth);
	}
}
