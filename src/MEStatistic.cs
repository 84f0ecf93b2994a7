/*
 * Sends gameplay analytics events. Screen views go out by enum name, and every other event passes
 * through RegisterAction, which prefixes the player's account level to the label before handing
 * category, action, label and an optional weight to the Analytics.gua sender. Nested static
 * classes group the events by area: each holds a key used as the category, fixes the action text
 * and builds the label from its arguments joined with ", ". Missions.End also emits TalkingData
 * events for completed tutorial missions. Every action reads the account level, so
 * DataOwnerSample.DataModel must be loaded before any of them is called.
 */
using UnityEngine;
using DataSpace = DataModel.DataSpace;
using System.Collections.Generic;

public static class MEStatistic
{
	/// <summary>
	/// Screens are reported by member name, not by number, so renaming a member changes the
	/// reported screen. MEStatisticRegisterScreen also compares these names as strings.
	/// </summary>
	public enum ScreenKey
	{
	    MAIN_MENU = 0,
		GARAGE = 1,
		MAPS = 2,
		SETTINGS = 3,
		SKILLS = 4,
		FUEL = 5,
		TOPS = 6,
		MORE_GAMES = 7,
		OFFERS = 8,
		SHOP = 9,
		CAR_DEALER = 10,
		RATE_US = 11,
		NO_GOLD = 12,
		NO_CASH = 13,
		FINISH_SCREEN = 14,
		NO_CONNECTION = 15,
		MERGE = 16,
		NEED_TO_UPDATE = 17,
        GARAGE_WHEELS = 18,
        GARAGE_VINYLS = 19,
        GARAGE_COLORS = 20,
        GARAGE_CARS = 21,
        SOCIAL_FB = 22,
        SOCIAL_VK = 23,
        CONTINUE_RACE = 24,
        CAR_SALE = 25,
        DAILY_BONUS = 26,
        UNLOCK_NOW_CAR = 27
    }

    /// <summary>
    /// Members are reported through ToString, so their names appear as event labels.
    /// </summary>
    public enum VideoType
	{
		Vungle,
        Applifier,
    }

    /// <summary>
    /// The hit carries only the enum name, for example "GARAGE".
    /// </summary>
    public static void RegisterScreen(ScreenKey key)
    {
        Analytics.gua.sendAppScreenHit(key.ToString());
    }

    /// <summary>
    /// Rewrites the label, so a level 7 player sending label "MAP1" reports "7lvl, MAP1". The
    /// weight defaults to -1 and is passed through unchanged; only the Shop and Fuel counters
    /// supply a real weight.
    /// </summary>
    public static void RegisterAction(string category, string action, string label, int weight = -1)
    {
        label = DataOwnerSample.DataModel.Account.Level + "lvl, " + label;
        Analytics.gua.sendEventHit(category, action, label, weight);
    }

    public static class Tutorial
	{
		/// <summary>
		/// Public and writable, like every key below, so reassigning it changes the category of all
		/// later events in this group.
		/// </summary>
		public static string key = "TUTORIAL";

		public static void Start(string label)
		{
			RegisterAction(key, "START", label);
		}

		public static void End(string label)
		{
			RegisterAction(key, "END", label);
		}
	}
	
	public static class Missions
	{
		public static string key = "MISSIONS";

		public static void Select(DataSpace.MapId mapId, int missionId)
		{
			// The label holds the map name and mission number, for example "Tutorial, 2".
			RegisterAction(key, "SELECT", mapId.ToString() + ", " + missionId.ToString());
		}
		
		public static void Start(DataSpace.MapId mapId, int missionId, MEMapInfo.ComplexityLevel complexityLevel)
		{
			RegisterAction(key, "START", mapId.ToString() + ", " + missionId.ToString() + ", " + complexityLevel.ToString());
		}

		public static void End(DataSpace.MapId mapId, int missionId, MEMapInfo.ComplexityLevel complexityLevel, int times, bool completed)
		{
			// The tutorial check compares the enum name "Tutorial" and the mission number as text.
			// Only a completed run of mission 1, 2 or 3 sends the extra TalkingData event, each
			// with a single counter parameter of 1. Failed runs and other maps reach only the
			// RegisterAction call.
			if (mapId.ToString() == "Tutorial" && missionId.ToString() == "1" && completed == true)
			{
                Dictionary<string, object> parameters = new Dictionary<string, object>();
                parameters.Add("Success_Learn_Part1", 1);
                TalkingDataGA.OnEvent("Success_Learn_Part1 ", parameters);
			}
			else if (mapId.ToString() == "Tutorial" && missionId.ToString() == "2" && completed == true)
			{
                Dictionary<string, object> parameters = new Dictionary<string, object>();
                parameters.Add("Success_Learn_Part2", 1);
                TalkingDataGA.OnEvent("Success_Learn_Part2 ", parameters);
			}
			else if (mapId.ToString() == "Tutorial" && missionId.ToString() == "3" && completed == true)
			{
                Dictionary<string, object> parameters = new Dictionary<string, object>();
                parameters.Add("Success_Learn_Part3", 1);
                TalkingDataGA.OnEvent("Success_Learn_Part3 ", parameters);
			}

			// The label joins map, mission, complexity, times and Completed or Failed; for
			// example, a completed run with times 3 ends in ", 3, Completed".
			RegisterAction(key, "END", mapId.ToString() + ", " + missionId.ToString() + ", " + complexityLevel.ToString() + ", " + times.ToString() + ", " + (completed ? "Completed" : "Failed"));
		}

		public static void VideoDoubleCash(VideoType videoType)
		{
			// The video provider's name is the whole label.
			RegisterAction(key, "VIDEO DOUBLE CASH", videoType.ToString());
		}
	}

	public static class FreeRide
	{
		public static string key = "FREE_RIDE";
		public static void Start(DataSpace.MapId mapId, int leagueIndex)
		{
			// The label joins the map name and the league index.
			RegisterAction(key, "START", mapId.ToString() + ", " + leagueIndex.ToString());
		}

		public static void VideoDoubleCash(VideoType videoType)
		{
			RegisterAction(key, "VIDEO DOUBLE CASH", videoType.ToString());
		}
	}

	public static class Shop
	{
		public static string key = "SHOP";

        public static void UnlockNowCarShow(string currentScene, int cost, DataSpace.CarId carId)
        {
            // ToString on a string returns the same text, and a null currentScene throws at that
            // call.
            RegisterAction(key, "UNLOCK NOW CAR SHOW FOR GOLD", currentScene.ToString() + ", " + cost.ToString() + ", " + carId.ToString());
        }

        public static void UnlockNowCar(string currentScene, int cost, DataSpace.CarId carId)
        {
            RegisterAction(key, "UNLOCK NOW CAR FOR GOLD", currentScene.ToString() + ", " + cost.ToString() + ", " + carId.ToString());
        }

		public static void BuyGold(string currentScene, string inAppId, DataSpace.OperationResult result)
		{
			RegisterAction(key, "BUY GOLD", currentScene.ToString() + ", " + inAppId.ToString() + ", " + result.ToString());
		}

		public static void BuyCash(string currentScene, int cashValue)
		{
			// The cash amount goes as the numeric weight rather than into the label, so the label
			// is only the level prefix plus the scene.
			RegisterAction(key, "BUY CASH", currentScene.ToString(), cashValue);
		}

		public static void NoGold(string currentScene, int goldValue)
		{
			RegisterAction(key, "NO GOLD", currentScene.ToString(), goldValue);
		}

		public static void NoCash(string currentScene, int cashValue)
		{
			RegisterAction(key, "NO CASH", currentScene.ToString(), cashValue);
		}
	}

	public static class Fuel
	{
		public static string key = "FUEL";
		
		public static void RefillForGold(int goldValue)
		{
			// The label is the name of the Unity scene loaded at call time, and the gold amount
			// goes as the weight.
			RegisterAction(key, "REFILL FOR GOLD", Application.loadedLevelName.ToString(), goldValue);
		}
		
		public static void RefillForVideo(VideoType videoType)
		{
			RegisterAction(key, "REFILL FOR VIDEO", videoType.ToString());
		}
	}

	public static class Social
	{
		public static string key = "SOCIAL";

        public static void InviteFriendFB()
		{
			// With an empty label, the reported label is only the level prefix, such as "7lvl, ".
			RegisterAction(key, "INVITE FRIEND FB", string.Empty);
		}
		
		public static void ShareScreenshotToFB(string userId)
		{
			// Each sharing event uses the user id as its label, and a null userId throws at
			// ToString.
			RegisterAction(key, "SHARE SCREENSHOT TO FB", userId.ToString());
		}
		
		public static void ShareResultsToFB(string userId)
		{
			RegisterAction(key, "SHARE RESULTS TO FB", userId.ToString());
		}
		
		public static void ShareCampaignToFB(string userId)
		{
			RegisterAction(key, "SHARE CAMPAIGN RESULTS TO FB", userId.ToString());
		}

        public static void ShareFreeRideToFB(string userId)
        {
            RegisterAction(key, "SHARE FREE RIDE RESULTS TO FB", userId.ToString());
        }

        public static void ShareNewLeagueToFB(string userId)
        {
            RegisterAction(key, "SHARE NEW LEAGUE TO FB", userId.ToString());
        }

        public static void ShareNewCarToFB(string userId)
        {
            RegisterAction(key, "SHARE NEW CAR TO FB", userId.ToString());
        }

        public static void ShareNewMapToFB(string userId)
        {
            RegisterAction(key, "SHARE NEW MAP TO FB", userId.ToString());
        }

        public static void ShareNewLevelToFB(string userId)
        {
            RegisterAction(key, "SHARE NEW LEVEL TO FB", userId.ToString());
        }

        public static void ShareEndTutorialToFB(string userId)
		{
			RegisterAction(key, "SHARE END TUTORIAL TO FB", userId.ToString());
		}

		public static void LoginToFB(string currentScene, string userId)
		{
			// The label joins the scene and the user id.
			RegisterAction(key, "LOGIN TO FB", currentScene.ToString() + ", " + userId.ToString());
		}
	}

	public static class Offers
	{
		public static string key = "OFFERS";
		
		public static void Show(int offerId)
		{
			// The offer id alone is the label for show, start and completion.
			RegisterAction(key, "SHOW", offerId.ToString());
		}

		public static void Start(int offerId)
		{
			RegisterAction(key, "START", offerId.ToString());
		}

		public static void Completed(int offerId)
		{
			RegisterAction(key, "COMPLETED", offerId.ToString());
		}
	}

	public static class RateUs
	{
		public static string key = "RATEUS";

		public static void SendMail(int rate)
		{
			// The rating value itself becomes the label.
			RegisterAction(key, "SEND EMAIL", rate.ToString());
		}

		public static void OpenMarket(int rate)
		{
			RegisterAction(key, "OPEN MARKET", rate.ToString());
		}
	}

	public static class Game
	{
		public static string key = "GAME";

		public static void ContinueFree(int times)
		{
			// Both continue events put the number into the label, not into the weight.
			RegisterAction(key, "CONTINUE FREE", times.ToString());
		}

		public static void ContinueGold(int gold)
		{
			RegisterAction(key, "CONTINUE FOR GOLD", gold.ToString());
		}
	}

	public static class CarDealer
	{
		public static string key = "CARDEALER";

		public static void BuyCarForGold(DataSpace.CarId carId)
		{
			// Cars, colors, vinyls and rims are reported by their enum names.
			RegisterAction(key, "BUY CAR FOR GOLD", carId.ToString());
		}

		public static void BuyCarForCash(DataSpace.CarId carId)
		{
			RegisterAction(key, "BUY CAR FOR CASH", carId.ToString());
		}
	}

	public static class Garage
	{
		public static string key = "GARAGE";

		public static void BuyColorForGold(DataSpace.ColorId colorId)
		{
			RegisterAction(key, "BUY COLOR FOR GOLD", colorId.ToString());

		}

		public static void BuyColorForCash(DataSpace.ColorId colorId)
		{
			RegisterAction(key, "BUY COLOR FOR CASH", colorId.ToString());
		}

		public static void BuyVinylForGold(DataSpace.VinylId vinylId)
		{
			RegisterAction(key, "BUY VINYL FOR GOLD", vinylId.ToString());
		}
		
		public static void BuyVinylForCash(DataSpace.VinylId vinylId)
		{
			RegisterAction(key, "BUY VINYL FOR CASH", vinylId.ToString());
		}
		
		public static void BuyRimForGold(DataSpace.DisksId rimId)
		{
			RegisterAction(key, "BUY RIM FOR GOLD", rimId.ToString());
		}
		
		public static void BuyRimForCash(DataSpace.DisksId rimId)
		{
			RegisterAction(key, "BUY RIM FOR CASH", rimId.ToString());
		}
	}

	public static class TapJoy
	{
		public static string key = "TAPJOY";

		public static void ShowOffers()
		{
			// Like Social.InviteFriendFB, this event carries only the level prefix.
			RegisterAction(key, "SHOW OFFERS", string.Empty);
		}

		public static void EarnedGold(int gold)
		{
			RegisterAction(key, "EARNED GOLD", gold.ToString());
		}
	}

	public static class Settings
	{
		public static string key = "SETTINGS";

		public static void ChangeName()
		{
			RegisterAction(key, "NAME CHANGED", string.Empty);
		}

		public static void ChangeControlType(int oldType, int newType)
		{
			// The label shows the old and new values, so 0 then 2 gives "0 -> 2".
			// MEStatisticRegisterControlType calls these only when a value has changed.
			RegisterAction(key, "CHANGE CONTROL TYPE", oldType.ToString() + " -> " + newType.ToString());
		}

		public static void ChangeQuality(int oldQuality, int newQuality)
		{
			RegisterAction(key, "CHANGE QUALITY", oldQuality.ToString() + " -> " + newQuality.ToString());
		}
	}
}
