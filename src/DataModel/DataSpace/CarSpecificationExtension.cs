/*
 * Answers whether a car specification owns a given colour, vinyl, rim or neon, and records a new
 * one. Each overload is picked by the id's enum type and goes to its own purchased collection, so
 * equal numbers of different kinds never mix. Add does not call IsPurchased first.
 */
namespace DataModel.DataSpace
{
    /// <summary>
    /// Ownership of the colours, vinyls, rims and neons of one car.
    /// </summary>
    public static class CarSpecificationExtension
    {
        public static bool IsPurchased(this CarSpecification specification, ColorId colorId)
        {
            return specification.PurchasedColors.Contains(colorId);
        }

        public static bool IsPurchased(this CarSpecification specification, VinylId vinylId)
        {
            return specification.PurchasedVinyls.Contains(vinylId);
        }

        /// <summary>
        /// DisksId.Default, Disk0 and None are the same value, so asking for None tells whether the
        /// stock rim is listed.
        /// </summary>
        public static bool IsPurchased(this CarSpecification specification, DisksId disksId)
        {
            return specification.PurchasedDisks.Contains(disksId);
        }

        public static bool IsPurchased(this CarSpecification specification, NeonId neonId)
        {
            return specification.PurchasedNeons.Contains(neonId);
        }

        public static void Add(this CarSpecification specification, ColorId colorId)
        {
            specification.PurchasedColors.Add(colorId);
        }

        public static void Add(this CarSpecification specification, VinylId vinylId)
        {
            specification.PurchasedVinyls.Add(vinylId);
        }

        /// <summary>
        /// Adding Disk0 or None stores Default, as the three names share one value.
        /// </summary>
        public static void Add(this CarSpecification specification, DisksId disksId)
        {
            specification.PurchasedDisks.Add(disksId);
        }

        public static void Add(this CarSpecification specification, NeonId neonId)
        {
            specification.PurchasedNeons.Add(neonId);
        }
    }
}
