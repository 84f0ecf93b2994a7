/*
 * Holds the string names used for analytics events and their parameters. Events cover logins,
 * purchases, ads, promotions and sharing. Parameters carry ids, amounts, levels and sources.
 * Several names differ from their values, so match recorded data by value. BUY_CAR and
 * BUY_CAR_FIRST_TIME share the value "buy_car", so events sent under either constant look
 * identical.
 */
namespace Constants
{
	public class FlurryConstants
	{
		public const string ID_GAME = "id_game";

		public const string PIRATE = "pirate";

		public const string MORE_GAMES = "more_games";

		/// <summary>
		/// The value is "more_games_popup", not "more_games_banner".
		/// </summary>
		public const string MORE_GAMES_BANNER = "more_games_popup";

		public const string MORE_GAMES_INSTALLED = "more_games_success";

		public const string MORE_GAMES_BANNER_INSTALLED = "more_games_popup_success";

		public const string RACE_MAP_ID = "racemap";

		public const string LOGIN_FB = "login_fb";

		public const string LOGIN_FB_SUCCESS = "login_fb_success";

		public const string ID_FB = "id_fb";

		public const string MAKE_RACE = "make_race";

		public const string DISTANCE = "distance";

		public const string SCORE = "score";

		public const string CASH = "cash";

		public const string LEVELUP = "levelup";

		public const string LEVEL = "level";

		public const string FIRST_SPENT_GOLD = "first_spent_gold";

		public const string ID_ITEM = "id_item";

		public const string CURRENCY_TYPE = "currency_type";

		public const string PRICE = "price";

		public const string BUY_ITEM = "buy_item";

		public const string FROM = "from";

		public const string BUY_GOLD = "buy_gold";

		public const string BUY_GOLD_BARS = "buy_gold_bars";

		public const string INVITE_FRIENDS_FB = "invite_friends_fb";

		/// <summary>
		/// This value and the next carry a "flurry_" prefix that the other constants lack.
		/// </summary>
		public const string BOUGHT_GOLD = "flurry_gold_bought";

		public const string BOUGHT_ITEM_AFTER_GOLD = "flurry_first_buy_after_gold";

		public const string OPEN_VK = "open_vk";

		public const string OPEN_FB = "open_fb";

		public const string RATE_US = "rate_us";

		public const string RATE_US_COMPLETED = "rate_us_success";

		public const string RESULT = "result";

		public const string BUY_VYNIL = "buy_vynil";

		public const string BUY_CAR = "buy_car";

		public const string BUY_WHEEL = "buy_wheel";

		public const string BUY_COLOR = "buy_color";

		public const string CAR_CLASS = "car_class";

		public const string SEND_MAIL = "send_mail";

		public const string OPEN_MAP = "open_map";

		public const string MAP_ID = "map_id";

		/// <summary>
		/// FREE_GOLD and GOLD_EARNED hold ad-network values unrelated to their names.
		/// </summary>
		public const string FREE_GOLD = "ad_tapjoy";

		public const string FULL_SCREEN_BANNER = "ad_fullscreen_MoneyTapp";

		/// <summary>
		/// Despite the name, the value is "ad_fullscreen_banner". It records an install from the
		/// full-screen ad.
		/// </summary>
		public const string FULL_SCREEN_BANNER_INSTALLED = "ad_fullscreen_banner";

		public const string GOLD_EARNED = "ad_tapjoy_success";

		public const string REWARD = "reward";

		public const string VIDEO = "ad_video";

		public const string VIDEO_COMPLETED = "ad_video_success";

		public const string SKIP_MISSION = "skip_mission_offer";

		public const string SKIP_MISSION_COMPLETED = "skip_mission_offer_success";

		public const string MISSION_ID = "mission_id";

		public const string OFFER = "crosspromo_offer";

		public const string OFFER_CAR = "crosspromo_car_offer";

		public const string OFFER_COMPLETED = "crosspromo_offer_success";

		public const string OFFER_CAR_COMPLETED = "crosspromo_car_offer_success";

		public const string CAR_MAX_CLASS = "car_max_class";

		public const string PLAYER_LEVEL = "player_level";

		/// <summary>
		/// Same value as BUY_CAR, so the two events cannot be told apart in the data.
		/// </summary>
		public const string BUY_CAR_FIRST_TIME = "buy_car";

		public const string BUY_ITEM_CASH = "buy_item_cash";

		public const string BUY_ITEM_GOLD = "buy_item_gold";

		public const string SHARE_FB_RACE_RESULTS = "share_fb_race_results";

		public const string SHARE_FB_RACE_RESULTS_SUCCESS = "share_fb_race_results_success";

		public const string SHARE_FB_CAR_LOOK = "share_fb_car_look";

		public const string SHARE_FB_CAR_LOOK_SUCCESS = "share_fb_car_look_success";

		public const string BUY_FUEL = "buy_fuel";
	}
}
