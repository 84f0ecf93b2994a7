using DataModel.DataSpace;

namespace DataModel
{
    /// <summary>
    /// Класс CarInfo.
    /// </summary>
    public struct CarInfo
    {
        /// <summary>
        /// Идентификатор автомобиля.
        /// </summary>
        public CarId CarId;

        /// <summary>
        /// Куплен ли автомобиль.
        /// </summary>
        public bool Purchased;
    }
}
