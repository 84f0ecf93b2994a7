using UnityEngine;
using DataModel;

/// <summary>
/// The garage car's rims.
/// </summary>
public class WheelChanger : BaseWheelChanger {

    /// <summary>
    /// The rims are built with the shown car's saved disks.
    /// </summary>
    protected override void Start() {
        IGarage garage = DataOwnerSample.DataModel.Garage;
        ICar car = garage.GetCar(garage.CurrentVisibleCarId);
        if (car != null) {
            currentRimId = car.DisksId;
        }
        base.Start();
    }
}
