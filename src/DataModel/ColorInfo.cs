using DataModel.DataSpace;

namespace DataModel
{
    /// <summary>
    /// Класс ColorInfo.
    /// </summary>
    public struct ColorInfo
    {
        /// <summary>
        /// Идентификатор цвета автомобиля.
        /// </summary>
        public ColorId ColorId;

        /// <summary>
        /// Куплен ли цвет автомобиля.
        /// </summary>
        public bool Purchased;
    }
}
