/*
 * At start, opens the fuel popup when the fuel can is exactly empty, doing nothing if the data
 * model is absent.
 */
using UnityEngine;

public class ShowNeedMoreFuelPopup : MonoBehaviour 
{
    public GameObject fuelPopup;

	private void Start()
	{
	    if (DataOwnerSample.DataModel == null)
	    {
	        return;
	    }

	    int fuel = DataOwnerSample.DataModel.FuelCan.Fuel;
		if (fuel == 0)
		{
            fuelPopup.SetActive(true);
		}
	}
}
