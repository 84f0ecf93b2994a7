/*
 * The kind of a prize, which decides what Prize.Params holds.
 */
namespace DataModel
{
    public enum PrizeCategory : byte
    {
        Gold,
        Cash,
        Fuel,
        Car,
        Vinyl,
    }
}
