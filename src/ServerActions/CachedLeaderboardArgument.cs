namespace ServerActions
{
	/// <summary>
	/// Hands a CachedLeaderboardItem to a leaderboard callback.
	/// </summary>
	public class CachedLeaderboardArgument : ICallbackArgument
	{
		private CachedLeaderboardItem item;

		public CachedLeaderboardArgument(CachedLeaderboardItem item)
		{
			this.item = item;
		}

		public object GetData()
		{
			return this.item;
		}
	}
}
