using System.Collections.Generic;
using System.Linq;
using DataModel.DataSpace;
using DataModel.DataSpace.Extensions;

namespace DataModel.Implementation
{
    /// <summary>
    /// Colour prices from the settings, with what the player owns.
    /// </summary>
    internal sealed class ColorsPriceList : IColorsPriceList
    {
        private readonly CarsCollection _cars;
        private readonly ColorPrice[] _prices;

        private ColorsPriceList(CarsCollection cars, ColorPrice[] prices)
        {
            _cars = cars;
            _prices = prices;
        }

        internal static ColorsPriceList Create(CarsCollection cars, ColorPrice[] prices)
        {
            return new ColorsPriceList(cars, prices);
        }

        /// <summary>
        /// Colours are priced by their category; gives a null price and false when the colour has
        /// no category or the category no price.
        /// </summary>
        public bool GetPrice(ColorId colorId, out Price price)
        {
            price = null;
            ColorCategory category;
            if (!Color2Category._dictionary.TryGetValue(colorId, out category))
                return false;

            var colorPrice = _prices.SingleOrDefault(item => item.Category == category);
            if (colorPrice == null)
                return false;

            price = colorPrice.Price;
            return true;
        }

        /// <summary>
        /// The priced colours offered for the car. A car the player does not own owns no colour.
        /// </summary>
        public Dictionary<ColorId, Price> GetPrices(CarId carId, PurchaseFilter filter)
        {
            var car = _cars.GetCar(carId);
            var result = new Dictionary<ColorId, Price>();
            foreach (var colorId in CarColors.GetColors(carId))
            {
                Price price;
                if (!GetPrice(colorId, out price))
                    continue;

                bool purchased = car != null && car.IsPurchased(colorId);
                if (filter == PurchaseFilter.All || (filter == PurchaseFilter.Purchased) == purchased)
                    result.Add(colorId, price);
            }
            return result;
        }
    }
}
