using System.Linq;
using DataModel.DataSpace;

namespace DataModel.Implementation
{
    /// <summary>
    /// Rim prices from the settings.
    /// </summary>
    internal sealed class DisksPriceList : IDisksPriceList
    {
        private readonly DisksPrice[] _prices;

        private DisksPriceList(DisksPrice[] prices)
        {
            _prices = prices;
        }

        /// <summary>
        /// Ownership is per car (ICar.IsPurchased); the list itself holds only the prices.
        /// </summary>
        internal static DisksPriceList Create(CarsCollection cars, DisksPrice[] prices)
        {
            return new DisksPriceList(prices);
        }

        /// <summary>
        /// Gives a null price and false when the rim has no price.
        /// </summary>
        public bool GetPrice(DisksId disksId, out Price price)
        {
            var disksPrice = _prices.SingleOrDefault(item => item.DisksId == disksId);
            price = disksPrice != null ? disksPrice.Price : null;
            return disksPrice != null;
        }
    }
}
