namespace DataModel.DataSpace
{
    /// <summary>
    /// A friend's points in the weekly top of a map.
    /// </summary>
    public class WeeklyResult
    {
        public int Points;

        public string FacebookId;
    }
}
