/*
 * The categories an offer can belong to, stored as one byte.
 */
namespace DataModel
{
    public enum OfferCategory : byte
    {
        ZvuChat,
        SoftInstall,
    }
}
