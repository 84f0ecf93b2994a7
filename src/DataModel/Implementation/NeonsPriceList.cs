using System.Linq;
using DataModel.DataSpace;

namespace DataModel.Implementation
{
    /// <summary>
    /// Neon prices from the settings.
    /// </summary>
    internal sealed class NeonsPriceList : INeonsPriceList
    {
        private readonly NeonPrice[] _prices;

        private NeonsPriceList(NeonPrice[] prices)
        {
            _prices = prices;
        }

        /// <summary>
        /// Ownership is per car (ICar.IsPurchased); the list itself holds only the prices.
        /// </summary>
        internal static NeonsPriceList Create(CarsCollection cars, NeonPrice[] prices)
        {
            return new NeonsPriceList(prices);
        }

        /// <summary>
        /// Gives a null price and false when the neon has no price.
        /// </summary>
        public bool GetPrice(NeonId neonId, out Price price)
        {
            var neonPrice = _prices.SingleOrDefault(item => item.NeonId == neonId);
            price = neonPrice != null ? neonPrice.Price : null;
            return neonPrice != null;
        }
    }
}
