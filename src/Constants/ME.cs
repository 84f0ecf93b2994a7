/*
 * Holds fixed gameplay numbers for level-up rewards, nitro speed, tutorial awards, level
 * requirements and unlock cost.
 */
namespace Constants
{
	public class ME
	{
		public const int LEVEL_UP_SKILL_POINTS = 10;
		public const int LEVEL_UP_GOLD = 10;
		/// <summary>
		/// A fraction used as a speed factor, not a whole number.
		/// </summary>
		public const float NITRO_SPEED_K = 0.3f;
		public const int TUTORIAL_CASH_AWARD = 1000;
		public const int TUTORIAL_GOLD_AWARD = 10;
		public const int FREE_RIDE_NEED_LEVEL = 3;
		public const int OLD_VERSION_UPGRADE_LEVEL_BONUS = 10;
		public const int UNLOCK_NOW_CAR_COST_FOR_LEVEL = 100;


	}
}
