using System.Collections.Generic;
using DataModel.DataSpace;

namespace DataModel
{
    /// <summary>
    /// Интерфейс, описывающий покупку автомобилей в игре.
    /// </summary>
    public interface ICarsPriceList
    {
        /// <summary>
        /// True, если автомобиль был приобретен, иначе False.
        /// </summary>
        /// <param name="carId">Идентификатор автомобиля.</param>
        bool IsPurchased(CarId carId);

        /// <summary>
        /// Получить список приобретенных автомобилей.
        /// </summary>
        CarInfo[] GetCarsInfos();

        /// <summary>
        /// Получить цену для автомобиля.
        /// </summary>
        /// <param name="carId">Идентификатор автомобиля.</param>
        /// <param name="price">Цена автомобиля.</param>>
        /// <returns>True, если удалось получить цену, иначе False.</returns>
        bool GetPrice(CarId carId, out Price price);

        /// <summary>
        /// Получить цены автомобилей.
        /// </summary>
        /// <param name="filter">Фильтр, применимый к списку автомобилей.</param>
        Dictionary<CarId, Price> GetPrices(PurchaseFilter filter);
    }
}
