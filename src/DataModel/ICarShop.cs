using DataModel.DataSpace;

namespace DataModel
{
    /// <summary>
    /// Автосалон
    /// </summary>
    public interface ICarShop
    {
        /// <summary>
        /// Цены на автомобили
        /// </summary>
        ICarsPriceList CarsPriceList { get; }
        
        /// <summary>
        /// Цены цветов
        /// </summary>
        IColorsPriceList ColorsPriceList { get; }

        /// <summary>
        /// Цены виниллов
        /// </summary>
        IVinylsPriceList VinylsPriceList { get; }

        /// <summary>
        /// Цены дисков
        /// </summary>
        IDisksPriceList DisksPriceList { get; }

        /// <summary>
        /// Цены неонов
        /// </summary>
        INeonsPriceList NeonsPriceList { get; }

        /// <summary>
        /// Получить автомобиль
        /// </summary>
        /// <param name="carId">Ид автомобиля</param>
        /// <returns>Автомобиль</returns>
        ICar GetCar(CarId carId);

        /// <summary>
        /// Получить класс автомобиля
        /// </summary>
        /// <param name="carId">Ид автомобиля</param>
        /// <returns>Класс автомобиля</returns>
        CarClass GetCarClass(CarId carId);

        /// <summary>
        /// Получить доступные автомобили для уровня
        /// </summary>
        /// <param name="level">Уровень</param>
        /// <returns>Автомобили</returns>
        ICar[] GetCarsByLevel(int level);

        /// <summary>
        /// Выдать бесплатный автомобиль с цветом
        /// </summary>
        /// <param name="carId">Ид автомобиля</param>
        /// <param name="colorId">Ид цвета</param>
        /// <param name="car">Ссылка на выданный автомобиль</param>
        /// <returns>Результат покупки</returns>
        PurchaseResult AwardCarRenbemex(CarId carId, ColorId colorId, out ICar car); 

        /// <summary>
        /// Выдать автомобиль с цветом
        /// </summary>
        /// <param name="carId">Ид автомобиля</param>
        /// <param name="colorId">Ид цвета</param>
        /// <param name="car">Ссылка на выданный автомобиль</param>
        /// <returns>Результат покупки</returns>
        PurchaseResult AwardCar(CarId carId, ColorId colorId, out ICar car);   

        /// <summary>
        /// Выдать автомобиль с цветом, виниллом и дисками
        /// </summary>
        /// <param name="carId">Ид автомобиля</param>
        /// <param name="colorId">Ид цвета</param>
        /// <param name="vinylId">Ид винилла</param>
        /// <param name="disksId">Ид дисков</param>
        /// <param name="car">Ссылка на выданный автомобиль</param>
        /// <returns>Результат покупки</returns>
        PurchaseResult AwardCar(CarId carId, ColorId colorId, VinylId vinylId, DisksId disksId, out ICar car);

        /// <summary>
        /// Купить машину указанного цвета
        /// </summary>
        /// <param name="carId">Ид автомобиля</param>
        /// <param name="colorId">Ид цвета</param>
        /// <param name="currency">Валюта</param>
        /// <param name="car">Ссылка на полученную машину</param>
        /// <returns>Результат покупки</returns>
        PurchaseResult Purchase(CarId carId, ColorId colorId, Currency currency, out ICar car);

        /// <summary>
        /// Купить цвет
        /// </summary>
        /// <param name="car">Автомобиль</param>
        /// <param name="colorId">Ид цвета</param>
        /// <param name="currency">Валюта</param>
        /// <returns>Результат покупки</returns>
        PurchaseResult Purchase(ICar car, ColorId colorId, Currency currency);

        /// <summary>
        /// Купить винилл
        /// </summary>
        /// <param name="car">Автомобиль</param>
        /// <param name="vinylId">Ид винилла</param>
        /// <param name="currency">Валюта</param>
        /// <returns>Результат покупки</returns>
        PurchaseResult Purchase(ICar car, VinylId vinylId, Currency currency);

        /// <summary>
        /// Купить диски
        /// </summary>
        /// <param name="car">Автомобиль</param>
        /// <param name="disksId">Ид дисков</param>
        /// <param name="currency">Валюта</param>
        /// <returns>Результат покупки</returns>
        PurchaseResult Purchase(ICar car, DisksId disksId, Currency currency);

        /// <summary>
        /// Купить неон
        /// </summary>
        /// <param name="car">Автомобиль</param>
        /// <param name="neonId">Ид неона</param>
        /// <param name="currency">Валюта</param>
        /// <returns>Результат покупки</returns>
        PurchaseResult Purchase(ICar car, NeonId neonId, Currency currency);

    }
}
