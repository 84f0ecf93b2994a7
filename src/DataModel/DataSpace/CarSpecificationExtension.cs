using System;

namespace DataModel.DataSpace
{
    /// <summary>
    /// Ownership of the colours, vinyls, rims and neons of one car.
    /// </summary>
    public static class CarSpecificationExtension
    {
        public static bool IsPurchased(this CarSpecification specification, ColorId colorId)
        {
            throw new NotImplementedException();
        }

        public static bool IsPurchased(this CarSpecification specification, VinylId vinylId)
        {
            throw new NotImplementedException();
        }

        public static bool IsPurchased(this CarSpecification specification, DisksId disksId)
        {
            throw new NotImplementedException();
        }

        public static bool IsPurchased(this CarSpecification specification, NeonId neonId)
        {
            throw new NotImplementedException();
        }

        public static void Add(this CarSpecification specification, ColorId colorId)
        {
            throw new NotImplementedException();
        }

        public static void Add(this CarSpecification specification, VinylId vinylId)
        {
            throw new NotImplementedException();
        }

        public static void Add(this CarSpecification specification, DisksId disksId)
        {
            throw new NotImplementedException();
        }

        public static void Add(this CarSpecification specification, NeonId neonId)
        {
            throw new NotImplementedException();
        }
    }
}
