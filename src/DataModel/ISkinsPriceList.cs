using System.Collections.Generic;
using DataModel.DataSpace;

namespace DataModel
{
    /// <summary>
    /// Prices of the garage skins.
    /// </summary>
    public interface ISkinsPriceList
    {
        /// <summary>
        /// The prices of the skins, filtered by what the player owns.
        /// </summary>
        Dictionary<SkinId, Price> GetPrices(PurchaseFilter filter);
    }
}
