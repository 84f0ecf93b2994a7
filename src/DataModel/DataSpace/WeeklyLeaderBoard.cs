namespace DataModel.DataSpace
{
    /// <summary>
    /// The weekly top of one map: this week's and last week's results and the player's points.
    /// FinishDateTime is when the week ends, as the server sends it.
    /// </summary>
    public class WeeklyLeaderBoard
    {
        public MapId MapId;

        public WeeklyResult[] Results;

        public WeeklyResult[] LastResults;

        public int PersonPoints;

        public int PersonPointsFB;

        public int PersonPointsGlobal;

        public int LastPersonPoints;

        public int FinishDateTime;
    }
}
