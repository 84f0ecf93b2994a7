/*
 * Whether a prize came from an offer or from a reward.
 */
namespace DataModel
{
    public enum PrizeReason : byte
    {
        Offer,
        Reward,
    }
}
