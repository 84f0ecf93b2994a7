using System;
using DataModel.DataSpace;

namespace DataModel
{
    /// <summary>
    /// Интерфейс, описывающий автомобиль игрока.
    /// </summary>
    public interface ICar
    {
        /// <summary>
        /// Идентификатор автомобиля.
        /// </summary>
        CarId CarId { get; }

        /// <summary>
        /// Класс автомобиля.
        /// </summary>
        CarClass Class { get; }

        /// <summary>
        /// Цвет машинки.
        /// </summary>
        ColorId ColorId { get; }

        /// <summary>
        /// Винил машинки.
        /// </summary>
        VinylId VinylId { get; }

        /// <summary>
        /// Диск машинки.
        /// </summary>
        DisksId DisksId { get; }

        /// <summary>
        /// Неон машинки.
        /// </summary>
        NeonId NeonId { get; }

        /// <summary>
        /// Событие изменения информации об автомобиле.
        /// </summary>
        event Action<ICar> CarChangedEvent;

        /// <summary>
        /// Получить список цветов автомобиля.
        /// </summary>
        /// <param name="purchased">True, чтобы получить список уже приобретенных цветов, иначе False.</param>
        ColorId[] GetColors(bool purchased);

        /// <summary>
        /// Получить список винилов автомобиля.
        /// </summary>
        /// <param name="purchased">True, чтобы получить список уже приобретенных винилов, иначе False.</param>
        VinylId[] GetVinyls(bool purchased);

        /// <summary>
        /// Получить список дисков автомобиля.
        /// </summary>
        /// <param name="purchased">True, чтобы получить список уже приобретенных дисков, иначе False.</param>
        DisksId[] GetDisks(bool purchased);

        /// <summary>
        /// Получить список неонов автомобиля.
        /// </summary>
        /// <param name="purchased">True, чтобы получить список уже приобретенных неонов, иначе False.</param>
        NeonId[] GetNeons(bool purchased);

        /// <summary>
        /// Информация о цветах автомобиля.
        /// </summary>
        ColorInfo[] ColorsInfo { get; }

        /// <summary>
        /// Информация о винилах автомобиля.
        /// </summary>
        VinylInfo[] VinylsInfo { get; }

        /// <summary>
        /// Информация о диска автомобиля.
        /// </summary>
        DisksInfo[] DisksInfo { get; }

        /// <summary>
        /// Информация о неонах автомобиля.
        /// </summary>
        NeonInfo[] NeonsInfo { get; }

        /// <summary>
        /// True, если цвет уже был приобретен, иначе False.
        /// </summary>
        /// <param name="colorId">Идентификатор цвета.</param>
        bool IsPurchased(ColorId colorId);

        /// <summary>
        /// True, если винил уже был приобретен, иначе False.
        /// </summary>
        /// <param name="vinylId">Идентификатор винила.</param>
        bool IsPurchased(VinylId vinylId);

        /// <summary>
        /// True, если диск уже был приобретен, иначе False.
        /// </summary>
        /// <param name="disksId">Идентификатор диска.</param>
        bool IsPurchased(DisksId disksId);

        /// <summary>
        /// True, если неон уже был приобретен, иначе False.
        /// </summary>
        /// <param name="neonId">Идентификатор неона.</param>
        bool IsPurchased(NeonId neonId);

        /// <summary>
        /// Выбрать цвет для автомобиля.
        /// </summary>
        /// <param name="colorId">Идентификатор цвета.</param>
        bool SetColor(ColorId colorId);

        /// <summary>
        /// Выбрать винил для автомобиля.
        /// </summary>
        /// <param name="vinylId">Идентификатор винила.</param>
        bool SetVinyl(VinylId vinylId);

        /// <summary>
        /// Выбрать диск для автомобиля.
        /// </summary>
        /// <param name="disksId">Идентификатор диска.</param>
        bool SetDisks(DisksId disksId);

        /// <summary>
        /// Выбрать неон для автомобиля.
        /// </summary>
        /// <param name="neonId">Идентификатор неона.</param>
        bool SetNeon(NeonId neonId);

        /// <summary>
        /// Обновить эффекты автомобиля.
        /// </summary>
        void Refresh();

        /// <summary>
        /// Получить АФ машины
        /// </summary>
        float GetAf();
    }
}
