using System;
using System.Collections.Generic;
using DataModel.DataSpace;

namespace DataModel.Implementation
{
    /// <summary>
    /// Colour prices from the settings, with what the player owns.
    /// </summary>
    internal sealed class ColorsPriceList : IColorsPriceList
    {
        internal static ColorsPriceList Create(CarsCollection cars, ColorPrice[] prices)
        {
            throw new NotImplementedException();
        }

        public bool GetPrice(ColorId colorId, out Price price)
        {
            throw new NotImplementedException();
        }

        public Dictionary<ColorId, Price> GetPrices(CarId carId, PurchaseFilter filter)
        {
            throw new NotImplementedException();
        }
    }
}
