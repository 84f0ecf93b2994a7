/*
 * Billing platform, stored as one byte; GooglePlay is the only value.
 */
namespace DataModel.DataSpace
{
    public enum BillingPlatform : byte
    {
        GooglePlay,
    }
}
