/*
 * The state of an offer: still active, or already completed.
 */
namespace DataModel
{
    public enum OfferStatus : byte
    {
        Active,
        Completed,
    }
}
