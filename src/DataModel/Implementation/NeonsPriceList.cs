using System;
using DataModel.DataSpace;

namespace DataModel.Implementation
{
    /// <summary>
    /// Neon prices from the settings, with what the player owns.
    /// </summary>
    internal sealed class NeonsPriceList : INeonsPriceList
    {
        internal static NeonsPriceList Create(CarsCollection cars, NeonPrice[] prices)
        {
            throw new NotImplementedException();
        }

        public bool GetPrice(NeonId neonId, out Price price)
        {
            throw new NotImplementedException();
        }
    }
}
