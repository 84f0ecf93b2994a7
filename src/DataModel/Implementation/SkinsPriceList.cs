using System;
using System.Collections.Generic;
using DataModel.DataSpace;

namespace DataModel.Implementation
{
    /// <summary>
    /// Garage skin prices from the settings, with what the player owns.
    /// </summary>
    internal sealed class SkinsPriceList : ISkinsPriceList
    {
        internal static SkinsPriceList Create(GameDatas datas, GameSettings settings)
        {
            throw new NotImplementedException();
        }

        public Dictionary<SkinId, Price> GetPrices(PurchaseFilter filter)
        {
            throw new NotImplementedException();
        }
    }
}
