namespace ServerActions
{
	/// <summary>
	/// A loaded leaderboard as it is kept in ServerActions.cachedLeaderboards.
	/// </summary>
	public class CachedLeaderboardItem
	{
		public MELeaderInfo me;

		public MELeaderInfo[] leaderboard;

		public MELeaderInfo[] leaderboard2;

		public MELeaderInfo[] bots;

		public MELeaderboardController.Type type;

		public int time;
	}
}
