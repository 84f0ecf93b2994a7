using System.Collections.Generic;
using DataModel.DataSpace;

namespace DataModel
{
    /// <summary>
    /// Prices of the colours.
    /// </summary>
    public interface IColorsPriceList
    {
        /// <returns>True when there is a price for it.</returns>
        bool GetPrice(ColorId colorId, out Price price);

        /// <summary>
        /// The prices of the colours of a car, filtered by what the player owns.
        /// </summary>
        Dictionary<ColorId, Price> GetPrices(CarId carId, PurchaseFilter filter);
    }
}
