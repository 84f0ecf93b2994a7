using System;
using System.Linq;
using DataModel.DataSpace;

namespace DataModel.Implementation
{
    /// <summary>
    /// The colours offered for each car.
    /// </summary>
    internal static class CarColors
    {
        /// <summary>
        /// Every car is offered every colour.
        /// </summary>
        internal static ColorId[] GetColors(CarId carId)
        {
            return Enum.GetValues(typeof(ColorId)).Cast<ColorId>().Distinct().ToArray();
        }
    }
}
