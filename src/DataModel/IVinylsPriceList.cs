using DataModel.DataSpace;

namespace DataModel
{
    /// <summary>
    /// Prices of the vinyls.
    /// </summary>
    public interface IVinylsPriceList
    {
        /// <returns>True when there is a price for it.</returns>
        bool GetPrice(VinylId vinylId, out Price price);
    }
}
