/*
 * Byte-sized neon ids, priced through INeonsPriceList.GetPrice when a price exists.
 */
namespace DataModel.DataSpace
{
    public enum NeonId : byte
    {
        Default,
        Neon1,
        Neon2,
        Neon3,
    }
}
