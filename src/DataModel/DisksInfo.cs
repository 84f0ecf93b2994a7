using DataModel.DataSpace;

namespace DataModel
{
    /// <summary>
    /// Класс DisksInfo.
    /// </summary>
    public struct DisksInfo
    {
        /// <summary>
        /// Идентификатор дисков автомобиля.
        /// </summary>
        public DisksId DisksId;

        /// <summary>
        /// Куплен ли диск автомобиля.
        /// </summary>
        public bool Purchased;
    }
}
