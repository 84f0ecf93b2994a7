using System;
using DataModel.DataSpace;

namespace DataModel.Implementation
{
    /// <summary>
    /// The colours offered for each car.
    /// </summary>
    internal static class CarColors
    {
        internal static ColorId[] GetColors(CarId carId)
        {
            throw new NotImplementedException();
        }
    }
}
