using UnityEngine;
using DataModel;

/// <summary>
/// The garage car's paint and vinyl.
/// </summary>
public class MaterialManager : BaseMaterialManager {

    /// <summary>
    /// Puts on the shown car's saved colour and vinyl; a shop car the player does not own keeps
    /// the default shop paint.
    /// </summary>
    protected override void Start() {
        base.Start();
        IGarage garage = DataOwnerSample.DataModel.Garage;
        ICar car = garage.GetCar(garage.CurrentVisibleCarId);
        if (car == null) {
            SetCar(garage.CurrentVisibleCarId);
            return;
        }
        curVisibleCar = car.CarId;
        currentVinyl = car.VinylId;
        PlaceColor(car.ColorId, true);
        PlaceVinyl(car.VinylId);
    }
}
