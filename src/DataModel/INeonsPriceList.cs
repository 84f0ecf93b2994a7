using DataModel.DataSpace;

namespace DataModel
{
    /// <summary>
    /// Prices of the neons.
    /// </summary>
    public interface INeonsPriceList
    {
        /// <returns>True when there is a price for it.</returns>
        bool GetPrice(NeonId neonId, out Price price);
    }
}
