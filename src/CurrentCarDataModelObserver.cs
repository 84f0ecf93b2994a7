/*
 * Shows a car's localized name and the last character of its class id. It follows the garage's
 * current car, or, when currentSelectedCar is false, starts from the visible car and also follows
 * visible-car changes. Subscriptions made in Start are removed in OnDestroy.
 */
using DataModel;
using UnityEngine;
using Common.GoogleAnalytics;

[AddComponentMenu("DataModel/CurrentCarDataModelObserver")]
public class CurrentCarDataModelObserver : MonoBehaviour 
{
	public UILabel tierClassLabel;
    /// <summary>
    /// True follows only current car changes; false also reacts to visible car changes.
    /// </summary>
    public bool currentSelectedCar = false;
	private IDataModel _dataModel;

	private UILabel label;

	private UILocalize locale;

	private void Start () 
	{
		_dataModel = DataOwnerSample.DataModel;
		if (_dataModel == null) return;

		locale = GetComponent<UILocalize> ();

		var car = _dataModel.Garage.CurrentCar;
        var id = car.CarId;
        if (!currentSelectedCar)
        {
            id = _dataModel.Garage.CurrentVisibleCarId;
        }
		locale.key = id.ToString();
		locale.Localize ();

		updateTierClassLabel(id);

        _dataModel.Garage.CurrentCarChangedEvent += OnCarChanged;
        _dataModel.Garage.CurrentVisibleCarIdChangedEvent += OnCurrentCarChanged;
	}

	/// <summary>
	/// Runs on every current car change regardless of currentSelectedCar, so it also replaces a
	/// visible car's name.
	/// </summary>
	private void OnCarChanged(ICar car)
	{
		locale.key = car.CarId.ToString();

		updateTierClassLabel (car.CarId);

		locale.Localize ();
	}

    private void OnCurrentCarChanged(DataModel.DataSpace.CarId id)
    {
		if (currentSelectedCar) return;
		locale.key = id.ToString();

		updateTierClassLabel (id);

		locale.Localize ();
    }

	private void updateTierClassLabel(DataModel.DataSpace.CarId id)
	{
		string carClass = _dataModel.Garage.GetCarClass (id).ClassId.ToString();
		// Only the final character of the class id text is shown, so a class id ending in 3 shows
		// 3.
		tierClassLabel.text = carClass.Substring(carClass.Length-1,1);
	}

    private void OnDestroy()
	{
		if (_dataModel == null) return;
        _dataModel.Garage.CurrentCarChangedEvent -= OnCarChanged;
		_dataModel.Garage.CurrentVisibleCarIdChangedEvent -= OnCurrentCarChanged;
	}
}
