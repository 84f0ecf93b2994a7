using DataModel.DataSpace;

namespace DataModel
{
    /// <summary>
    /// Prices of the rims.
    /// </summary>
    public interface IDisksPriceList
    {
        /// <returns>True when there is a price for it.</returns>
        bool GetPrice(DisksId disksId, out Price price);
    }
}
