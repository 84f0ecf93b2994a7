/*
 * Holds leaderboard ids for best score and race count, with one constant per platform.
 */
namespace Constants
{
	public class Leaderboards
	{
		public const string BEST_RESULT_IOS = "RS_bestscores";

		public const string BEST_RESULT_ANDROID = "YOUR_BEST_RESULT_LEADERBOARD_ID";

		public const string RACES_COUNT_IOS = "RS_mostexperienced";

		public const string RACES_COUNT_ANDROID = "YOUR_RACES_COUNT_LEADERBOARD_ID";
	}
}
