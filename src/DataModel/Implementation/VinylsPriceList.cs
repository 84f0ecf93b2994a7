using System.Linq;
using DataModel.DataSpace;

namespace DataModel.Implementation
{
    /// <summary>
    /// Vinyl prices from the settings.
    /// </summary>
    internal sealed class VinylsPriceList : IVinylsPriceList
    {
        private readonly VinylPrice[] _prices;

        private VinylsPriceList(VinylPrice[] prices)
        {
            _prices = prices;
        }

        /// <summary>
        /// Ownership is per car (ICar.IsPurchased); the list itself holds only the prices.
        /// </summary>
        internal static VinylsPriceList Create(CarsCollection cars, VinylPrice[] prices)
        {
            return new VinylsPriceList(prices);
        }

        /// <summary>
        /// Gives a null price and false when the Vinyl has no price.
        /// </summary>
        public bool GetPrice(VinylId vinylId, out Price price)
        {
            var vinylPrice = _prices.SingleOrDefault(item => item.VinylId == vinylId);
            price = vinylPrice != null ? vinylPrice.Price : null;
            return vinylPrice != null;
        }
    }
}
