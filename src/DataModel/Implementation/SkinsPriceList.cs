using System.Collections.Generic;
using System.Linq;
using DataModel.DataSpace;

namespace DataModel.Implementation
{
    /// <summary>
    /// Garage skin prices from the settings, with what the player owns.
    /// </summary>
    internal sealed class SkinsPriceList : ISkinsPriceList
    {
        private readonly GameDatas _datas;
        private readonly SkinPrice[] _prices;

        private SkinsPriceList(GameDatas datas, SkinPrice[] prices)
        {
            _datas = datas;
            _prices = prices;
        }

        internal static SkinsPriceList Create(GameDatas datas, GameSettings settings)
        {
            return new SkinsPriceList(datas, settings.SkinsPrices);
        }

        /// <summary>
        /// Ownership is read from GameDatas on every call, so a skin bought since shows at once.
        /// </summary>
        public Dictionary<SkinId, Price> GetPrices(PurchaseFilter filter)
        {
            var result = new Dictionary<SkinId, Price>();
            foreach (var skinPrice in _prices)
            {
                bool purchased = _datas.IsPurchased(skinPrice.SkinId);
                if (filter == PurchaseFilter.All || (filter == PurchaseFilter.Purchased) == purchased)
                    result.Add(skinPrice.SkinId, skinPrice.Price);
            }
            return result;
        }
    }
}
