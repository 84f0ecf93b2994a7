using System;
using CustomDataTypes;
using DataModel.DataSpace;

namespace ServerActions
{
	/// <summary>
	/// Server settings, request parameter names and request builders. The server address is a
	/// setting: the environment variable GAME_SERVER_URL (ending in "/"), by default this machine.
	/// </summary>
	public static class Config
	{
		public enum LoginMode
		{
			byUUD,
			byDeviceId,
			byFacebookId
		}

		/// <summary>
		/// Where requests go and the files (Versions.json, Offers.xml, News.json) come from; a "URL"
		/// reply replaces it.
		/// </summary>
		public static string url = Environment.GetEnvironmentVariable("GAME_SERVER_URL") ?? "http://127.0.0.1:8080/";

		public static string lbUrl = url + "leaderboards";

		public static string purchaseUrl = url + "purchase";

		/// <summary>
		/// Key of the update link in Versions.json.
		/// </summary>
		public static string updUrl = "url";

		public static string defaultDLUrl = string.Empty;

		/// <summary>
		/// Versions.json entry used when the player's country has none.
		/// </summary>
		public static string defaultLang = "default";

		/// <summary>
		/// Prefs key of a score request kept to be sent later.
		/// </summary>
		public static string saveRecordKey = "ServerActions.savedRecord";

		public static int gameId = 1;

		/// <summary>
		/// Longest request text, in characters, that one save request may carry.
		/// </summary>
		public static int MaxLength = 65536;

		/// <summary>
		/// Seconds between login retries.
		/// </summary>
		public static float checkInternetTimeout = 10f;

		public static class Parameters
		{
			public const string data = "data";
			public const string uid = "uid";
			public const string name = "name";
			public const string count = "count";
			public const string resultData = "resultData";
			public const string mapId = "mapId";
			public const string currentQueryId = "currentQueryId";
			public const string binData = "binData";
			public const string windowType = "windowType";
			public const string value = "value";
			public const string result = "result";
			public const string globalQueryId = "globalQueryId";
			public const string gameId = "gameId";
			public const string bStart = "bStart";
			public const string bEnd = "bEnd";
			public const string awardType = "awardType";
		}

		public static class Operations
		{
			public const string cmdGetGlobalTopsByMap = "getGlobalTopsByMap";
			public const string cmdGetFriendScores = "getFriendScores";
			public const string cmdGetGloabalScores = "getGlobalScores";
		}

		/// <summary>
		/// Builds the request objects; each names its command in "cmd".
		/// </summary>
		public static class CmdCreatorJson
		{
			private static JSON Create(string cmd)
			{
				JSON json = new JSON();
				json["cmd"] = cmd;
				json[Parameters.gameId] = gameId;
				return json;
			}

			public static JSON Login(global::Login.LoginType loginType)
			{
				JSON json = Create("login");
				json["mode"] = (int)loginType.mode;
				json[Parameters.uid] = loginType.uid;
				if (!string.IsNullOrEmpty(loginType.fb))
				{
					json["fb"] = loginType.fb;
				}
				return json;
			}

			public static JSON SaveStaticNow(string uid, string staticData)
			{
				JSON json = Create("saveStatic");
				json[Parameters.uid] = uid;
				json["staticData"] = staticData;
				return json;
			}

			public static JSON RegisterPurchase(string receipt, string signature, string purchaseId)
			{
				JSON json = Create("registerPurchase");
				json["receipt"] = receipt;
				json["signature"] = signature;
				json["purchaseId"] = purchaseId;
				return json;
			}

			public static JSON CheckAwards(string uid)
			{
				JSON json = Create("checkAwards");
				json[Parameters.uid] = uid;
				return json;
			}

			public static JSON GetFriendsScores(int count, string fbId, string[] friends, MapId mapId, int botCount, int step)
			{
				JSON json = Create(Operations.cmdGetFriendScores);
				json[Parameters.count] = count;
				json["fb"] = fbId;
				json["friends"] = friends;
				json[Parameters.mapId] = (int)mapId;
				json["botCount"] = botCount;
				json["step"] = step;
				return json;
			}

			public static JSON GetGlobalScores(int count, string uid, string lang, int points)
			{
				JSON json = Create(Operations.cmdGetGloabalScores);
				json[Parameters.count] = count;
				json[Parameters.uid] = uid;
				json["lang"] = lang;
				json["points"] = points;
				return json;
			}

			public static JSON GetGlobalTopsByMap(int count, string uid, MapId mapId, int points, int botCount, int step)
			{
				JSON json = Create(Operations.cmdGetGlobalTopsByMap);
				json[Parameters.count] = count;
				json[Parameters.uid] = uid;
				json[Parameters.mapId] = (int)mapId;
				json["points"] = points;
				json["botCount"] = botCount;
				json["step"] = step;
				return json;
			}

			public static JSON PostScores(MELeaderInfo leaderInfo, string uid, MapId mapId, string[] friends)
			{
				JSON json = Create("postScores");
				json[Parameters.uid] = uid;
				json[Parameters.mapId] = (int)mapId;
				json["friends"] = friends;
				json[Parameters.data] = MELeaderInfo.ToJSON(leaderInfo);
				return json;
			}

			public static JSON PostScores(LeaderInfo leaderInfo, string uid, string mapIndex, string[] friends)
			{
				JSON json = Create("postScores");
				json[Parameters.uid] = uid;
				json[Parameters.mapId] = mapIndex;
				json["friends"] = friends;
				json[Parameters.data] = leaderInfo.SaveToJson();
				return json;
			}
		}
	}
}
