using System;
using DataModel.DataSpace;

namespace DataModel
{
    /// <summary>
    /// The player's garage: the owned cars, the current one and the skin.
    /// </summary>
    public interface IGarage
    {
        ISkin Skin { get; }

        ICars Cars { get; }

        ICar CurrentCar { get; set; }

        /// <summary>
        /// The car shown on the podium, which may be one not owned.
        /// </summary>
        CarId CurrentVisibleCarId { get; set; }

        event Action<ICar> CurrentCarChangedEvent;

        event Action<CarId> CurrentVisibleCarIdChangedEvent;

        int GetCarsLifes();

        int GetCarsFuelBonus();

        int GetCarsMaxFuelBonus();

        CarClass GetCarClass(CarId carId);

        ICar GetCar(CarId carId);
    }
}
