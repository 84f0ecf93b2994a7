using System.Collections.Generic;
using System;

namespace DataModel
{
    /// <summary>
    /// Список купленных автомобилей
    /// </summary>
    public interface ICars : IEnumerable<ICar>
    {

        /// <summary>
        /// Событие, срабатывает при изменении следующих параметров:
        /// - количество автомобилей
        /// - кол-во купленных колес
        /// - кол-во купленных виниллов
        /// - кол-во купленных окрасок
        /// - приобретение неоновой подсветки
        /// </summary>
        event Action<ICars> CarsChangedEvent;

        /// <summary>
        /// Кол-во автомобилей в списке
        /// </summary>
        int Count { get; }

        /// <summary>
        /// Оператор получения определенного автомобиля по его порядковому номеру
        /// </summary>
        /// <param name="index">Порядковый номер автомобиля</param>
        /// <returns>Автомобиль</returns>
        ICar this[int index] { get; }

    }
}
