using System;
using DataModel.DataSpace;

namespace DataModel.Implementation
{
    /// <summary>
    /// Vinyl prices from the settings, with what the player owns.
    /// </summary>
    internal sealed class VinylsPriceList : IVinylsPriceList
    {
        internal static VinylsPriceList Create(CarsCollection cars, VinylPrice[] prices)
        {
            throw new NotImplementedException();
        }

        public bool GetPrice(VinylId vinylId, out Price price)
        {
            throw new NotImplementedException();
        }
    }
}
