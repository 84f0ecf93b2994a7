/*
 * Byte-backed vinyl choices numbered from zero, with None first.
 */
namespace DataModel.DataSpace
{
    public enum VinylId : byte
    {
        None,
        Anime,
        Arrows,
        Eagle,
        Flag,
        Flame,
        Flash,
        Panda,
        Pirat,
        Pony,
        Samurai,
        Skull,
        Spider,
        Tiger,
        Tribal,
        Vodoo,

        /// <summary>
        /// Both aliases share None's value zero, which is also default(VinylId).
        /// </summary>
        Default = None,
        Vinyl0 = None,
    }
}
