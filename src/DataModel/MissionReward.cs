namespace DataModel
{
    /// <summary>
    /// What a mission gives: the prize category and the amount.
    /// </summary>
    public struct MissionReward
    {
        public PrizeCategory Category;

        public int Count;
    }
}
