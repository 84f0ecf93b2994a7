/*
 * Keeps each stat item in step with the car the garage currently shows, refreshing in Start and on
 * each visible car change.
 */
using DataModel;
using UnityEngine;

public class GarageStatsViewController : MonoBehaviour 
{
	public GarageParamItem[] items;

	private IGarage garage;
	// Use this for initialization
	public void Start ()
	{
		garage = DataOwnerSample.DataModel.Garage;
		if (garage == null) return;
		garage.CurrentVisibleCarIdChangedEvent += OnCurrentCarChangedEvent;
		UpdateView(garage.CurrentVisibleCarId);
	}

	private void OnDestroy()
	{
		garage.CurrentVisibleCarIdChangedEvent -= OnCurrentCarChangedEvent;	
	}

	private void OnCurrentCarChangedEvent(DataModel.DataSpace.CarId carId)
	{
		UpdateView(carId);
	}

	public void UpdateView(DataModel.DataSpace.CarId carId)
	{
		// One class lookup per change is passed to every item.
		var carClass = garage.GetCarClass(carId);
		foreach (var item in items)
		{
			item.Change(carClass);
		}
	}

}
