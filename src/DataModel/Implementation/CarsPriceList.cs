using System;
using System.Collections.Generic;
using DataModel.DataSpace;

namespace DataModel.Implementation
{
    /// <summary>
    /// Car prices from the settings, with what the player owns.
    /// </summary>
    internal sealed class CarsPriceList : ICarsPriceList
    {
        internal static CarsPriceList Create(CarsCollection cars, CarPrice[] prices)
        {
            throw new NotImplementedException();
        }

        public bool IsPurchased(CarId carId)
        {
            throw new NotImplementedException();
        }

        public CarInfo[] GetCarsInfos()
        {
            throw new NotImplementedException();
        }

        public bool GetPrice(CarId carId, out Price price)
        {
            throw new NotImplementedException();
        }

        public Dictionary<CarId, Price> GetPrices(PurchaseFilter filter)
        {
            throw new NotImplementedException();
        }
    }
}
