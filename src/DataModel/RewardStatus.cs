/*
 * The state of a reward: still active, or already taken.
 */
namespace DataModel
{
    public enum RewardStatus : byte
    {
        Active,
        Taken,
    }
}
