using System;
using DataModel.DataSpace;

namespace DataModel.Implementation
{
    /// <summary>
    /// Rim prices from the settings, with what the player owns.
    /// </summary>
    internal sealed class DisksPriceList : IDisksPriceList
    {
        internal static DisksPriceList Create(CarsCollection cars, DisksPrice[] prices)
        {
            throw new NotImplementedException();
        }

        public bool GetPrice(DisksId disksId, out Price price)
        {
            throw new NotImplementedException();
        }
    }
}
