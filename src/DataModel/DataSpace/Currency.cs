/*
 * The two currencies a price is paid in: Gold 0, Cash 1.
 */
namespace DataModel.DataSpace
{
    public enum Currency : byte
    {
        Gold,
        Cash,
    }
}
