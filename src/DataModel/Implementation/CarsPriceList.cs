using System.Collections.Generic;
using System.Linq;
using DataModel.DataSpace;

namespace DataModel.Implementation
{
    /// <summary>
    /// Car prices from the settings, with what the player owns.
    /// </summary>
    internal sealed class CarsPriceList : ICarsPriceList
    {
        private readonly CarsCollection _cars;
        private readonly CarPrice[] _prices;

        private CarsPriceList(CarsCollection cars, CarPrice[] prices)
        {
            _cars = cars;
            _prices = prices;
        }

        internal static CarsPriceList Create(CarsCollection cars, CarPrice[] prices)
        {
            return new CarsPriceList(cars, prices);
        }

        /// <summary>
        /// Owned means in the player's collection, which grows with every bought or awarded car.
        /// </summary>
        public bool IsPurchased(CarId carId)
        {
            return _cars.GetCar(carId) != null;
        }

        /// <summary>
        /// Every car on sale, each marked owned or not.
        /// </summary>
        public CarInfo[] GetCarsInfos()
        {
            return (from carPrice in _prices
                    select new CarInfo
                               {
                                   CarId = carPrice.CarId,
                                   Purchased = IsPurchased(carPrice.CarId)
                               }).ToArray();
        }

        /// <summary>
        /// Gives a null price and false when the car is not on sale.
        /// </summary>
        public bool GetPrice(CarId carId, out Price price)
        {
            var carPrice = _prices.SingleOrDefault(item => item.CarId == carId);
            price = carPrice != null ? carPrice.Price : null;
            return carPrice != null;
        }

        /// <summary>
        /// A new dictionary on every call, in the order of the settings; callers may change it.
        /// </summary>
        public Dictionary<CarId, Price> GetPrices(PurchaseFilter filter)
        {
            var result = new Dictionary<CarId, Price>();
            foreach (var carPrice in _prices)
            {
                bool purchased = IsPurchased(carPrice.CarId);
                if (filter == PurchaseFilter.All || (filter == PurchaseFilter.Purchased) == purchased)
                    result.Add(carPrice.CarId, carPrice.Price);
            }
            return result;
        }
    }
}
