/*
 * Connects the game to its server through one shared QueryStack, and every reply comes back
 * through TaskCompleted. TaskCompleted splits the reply into lines, reads each line's result code
 * and passes it to the login, leaderboard, award, purchase or error handler. Leaderboard requests
 * register a callback with CallbackController, and the returned key travels with the request as
 * the iteration number so the reply can find its caller. Finished boards are cached under a
 * "type.map" string. Game-state saves are serialized on worker threads through TaskThreading,
 * collected per block index in QueryData, then packed, signed and sent once a block is complete.
 * MainInit must run first, because it creates the QueryStack, and TryToLogin supplies the lt whose
 * uid later requests carry.
 */
using CustomDataTypes;
using DataModel;
using static ErrorCodes;
using static Login;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Runtime.Serialization;
using System.Runtime.Serialization.Formatters.Binary;
using System.Text;
using ThreadingMain;
using UnityEngine;

namespace ServerActions
{
	/// <summary>
	/// All state is static and shared by every caller, so a callback field holds only the most
	/// recent requester of its kind.
	/// </summary>
	public static class ServerActions
	{
		/// <summary>
		/// Set by RefreshStandartRaceTop. ParseLeaderBoards calls it for a non-global reply that
		/// names a map.
		/// </summary>
		private static Callback<DataModel.DataSpace.WeeklyLeaderBoard> standartRaceTopCallback;

		/// <summary>
		/// Set by GetFriendsLeaderBoards. ParseLeaderBoards calls it for a non-global reply whose
		/// map is NoMap.
		/// </summary>
		private static Action<int, Result<DataModel.DataSpace.LeaderInfo[]>> flbUpdateCB;

		/// <summary>
		/// Set by GetGlobalScores. ParseLeaderBoards calls it only for global replies.
		/// </summary>
		private static Action<int, Result<DataModel.DataSpace.LeaderBoard>> glbUpdateCB;

		/// <summary>
		/// Saved by TryToLogin. TaskCompleted calls it with false on USERLOADED while no
		/// "Identification" pref exists, and the URL reply passes it back into TryToLogin.
		/// </summary>
		private static Action<bool> onComplete;

		/// <summary>
		/// Saved by TryToLogin. RaiseError calls it with LoginError.Other for failures that did not
		/// come from the leaderboard URL.
		/// </summary>
		private static Action<LoginError> onError;

		/// <summary>
		/// The server timestamp string "ts" from a USERLOADED or INIT reply.
		/// </summary>
		public static string date = string.Empty;

		/// <summary>
		/// Set true on USERLOADED and INIT. Nothing in this class sets it back to false.
		/// </summary>
		public static bool loggedIn = false;

		/// <summary>
		/// Read from "yest" on USERLOADED and forced to false on INIT.
		/// </summary>
		public static bool userWasYesterday = false;

		private static TaskThreading taskThreading;

		/// <summary>
		/// Created once in MainInit and null before that, which is why most senders test
		/// isInititialized or check it for null.
		/// </summary>
		private static QueryStack queryStack;

		/// <summary>
		/// The login description saved by TryToLogin. Its uid identifies the player's own rows in
		/// replies and is stamped on every sent block, and its mode decides whether "fb" goes into
		/// save headers.
		/// </summary>
		private static LoginType lt;

		/// <summary>
		/// Created once by MainInit as a component on a new GameObject named "EndBlockScript".
		/// </summary>
		private static EndBlockScript ebs;

		public static bool isStaticChanged = false;

		public static bool popupShown = false;

		/// <summary>
		/// The base value. The fuelRespawnTime getter subtracts the garage fuel bonus from it on
		/// every read.
		/// </summary>
		private static long _fuelRespawnTime = 1200L;

		/// <summary>
		/// Keyed "type.mapId", with ".lang" appended for Country boards. LeaderBoardLoaded fills it
		/// only when the main list is non-empty, and LoadLeaderboard answers from it unless forced.
		/// </summary>
		public static Dictionary<string, CachedLeaderboardItem> cachedLeaderboards = new Dictionary<string, CachedLeaderboardItem>();

		/// <summary>
		/// Callback key of the leaderboard request still awaited, or -1 when none is. Together with
		/// the error action below it lets StopLoadLastLeaderboard cancel that request.
		/// </summary>
		private static int lastLeaderboardKey = -1;
		private static Action lastLeaderboardErrEvent = null;

		/// <summary>
		/// Set once CheckSavedLb has resent the stored score request. RaiseError clears it so the
		/// next successful reply tries again.
		/// </summary>
		private static bool isSavedLbChecked = false;

		/// <summary>
		/// Stored by GetGlobalTopsByMap and read by GlobalTopsByMapParser.
		/// </summary>
		private static Action<DataModel.DataSpace.LeaderInfo[]> pTopsByMapCallback = null;

		/// <summary>
		/// The unprefixed check flags gate CheckVersion, CheckOffers and CheckNews unless forced is
		/// passed.
		/// </summary>
		private static bool versionChecked = false;

		private static bool offersChecked = false;

		private static bool newsChecked = false;

		/// <summary>
		/// The underscored flags record that OffersCheck or NewsCheck has finished parsing.
		/// RaiseError reads them to fall back to cached content, and IsOffersChecked and
		/// IsNewsChecked return them.
		/// </summary>
		private static bool _offersChecked = false;

		private static bool _newsChecked = false;

		/// <summary>
		/// Base64 of the zipped save blob taken from the first resultData entry of USERLOADED. An
		/// empty string means no data has arrived.
		/// </summary>
		private static string dataLoaded = string.Empty;

		/// <summary>
		/// The SaveDatas deserialized from the "sd" field of USERLOADED, or null.
		/// </summary>
		public static SaveDatas staticDataLoaded = null;

		/// <summary>
		/// The getter returns base minus bonus, so with the base of 1200 and a bonus of 100 it
		/// returns 1100. The setter stores the base, so writing 1000 and reading back gives 1000
		/// minus the current bonus.
		/// </summary>
		public static long fuelRespawnTime
		{
			get
			{
				int num = 0;
				if (DataOwnerSample.DataModel != null)
				{
					num = DataOwnerSample.DataModel.Garage.GetCarsFuelBonus();
				}
				return ServerActions._fuelRespawnTime - (long)num;
			}
			set
			{
				ServerActions._fuelRespawnTime = value;
			}
		}

		/// <summary>
		/// True after a NEWUSER, USERLOADED or INIT reply. TryToLogin clears it, and so do errors
		/// that did not come from the leaderboard URL. Save calls do nothing while it is false.
		/// </summary>
		private static bool online = false;

		/// <summary>
		/// Running id for save queries, taken from the server's currentQueryId. It is
		/// pre-incremented per serialization task, so after NEWUSER sets it to 0 the first task
		/// gets id 1. RaiseError resets it to -1.
		/// </summary>
		private static int currentIndex = -1;

		/// <summary>
		/// Set by MainInit when a QueryStack exists. Most request methods do nothing, or answer
		/// with an empty result, until it is true.
		/// </summary>
		private static bool isInititialized = false;

		/// <summary>
		/// StartBlock returns early unless this is true.
		/// </summary>
		private static bool loadCompleted = true;

		/// <summary>
		/// Stops StartBlock from opening a second block before EndBlock closes the current one.
		/// </summary>
		private static bool isBlockOpened = false;

		/// <summary>
		/// The block that new serialization tasks join. SendCompleted skips this index, so a block
		/// is flushed only after a later StartBlock has moved the index past it.
		/// </summary>
		private static int currentBlockIndex = 0;

		/// <summary>
		/// One QueryData per block index. An entry is removed once its data has been handed to
		/// SignData.
		/// </summary>
		private static Dictionary<int, QueryData> sentQueryData = new Dictionary<int, QueryData>();

		/// <summary>
		/// Player name from the last USERLOADED or INIT reply.
		/// </summary>
		public static string userName = string.Empty;

		/// <summary>
		/// AwardsParser appends to this list, and this class never clears it.
		/// </summary>
		public static List<Awards> awards = new List<Awards>();

		/// <summary>
		/// Does nothing when offline, when the data owner or model is missing, during a race, or
		/// while isDataAvailable is set. Otherwise it snapshots SaveDatas, zips it through
		/// Serialize and base64-encodes it. The request goes out with no URL and key -1, so no
		/// callback waits for the reply.
		/// </summary>
		public static void SaveStaticNow()
		{
			if (!ServerActions.online)
			{
				return;
			}
			if (DataOwnerSample.Instance == null)
			{
				return;
			}
			if (DataOwnerSample.DataModel == null)
			{
				return;
			}
			if (DataOwnerSample.DataModel.RaceManager.CurrentRace != null)
			{
				return;
			}
			if (DataOwnerSample.Instance.isDataAvailable)
			{
				return;
			}
			SaveDatas saveDatas = SaveDatas.Create();
			string staticData = Convert.ToBase64String(ServerActions.Serialize(saveDatas));
			ServerActions.queryStack.SendRequest(Config.CmdCreatorJson.SaveStaticNow(DataOwnerSample.GetDeviceId(), staticData), null, -1);
		}

		/// <summary>
		/// The index is the key RegisterPurchase got from AddCallback and sent with the request,
		/// and a PURCHASERESULT reply returns it as the iteration. The gold stored under that key
		/// is reported together with the result.
		/// </summary>
		private static void PurchaseCallback(bool success, int index)
		{
			int gold = CallbackController.cbPurchaseManager.GetGold(index);
			Action<ICallbackArgument> callback = CallbackController.cbPurchaseManager.GetCallback(index);
			if (callback != null)
			{
				IosPurchaseResult purchaseResult = default(IosPurchaseResult);
				purchaseResult.result = success;
				purchaseResult.gold = gold;
				callback(new IosPurchasedArgument(purchaseResult));
			}
		}

		/// <summary>
		/// Queues an AssetInfo with empty name and path into AssetBundleManager. The download
		/// callback only logs that info.
		/// </summary>
		public static void GetMap(DataModel.DataSpace.MapId mapId, Action<MEMapInfo> callback)
		{
			AssetInfo assetInfo = new AssetInfo(string.Empty, string.Empty, AssetInfo.KeepType.untracked);
			assetInfo.DownloadCallback += delegate(UnityEngine.Object res)
			{
				Debug.LogError(assetInfo);
			};
			AssetBundleManager.Instance.AddToDownload(assetInfo);
		}

		public static void HandleLog(string logString, string stackTrace, LogType type)
		{
			if (!ServerActions.isInititialized || ServerActions.queryStack == null)
			{
				return;
			}
		}

		/// <summary>
		/// With a callback, the callback is registered and its key goes with the request, so the
		/// PURCHASERESULT reply reaches PurchaseCallback. Without one the key is -1 and nothing is
		/// notified.
		/// </summary>
		public static void RegisterPurchase(string receipt, string signature, string purchaseId, int gold = 0, Action<ICallbackArgument> callback = null)
		{
			if (!ServerActions.isInititialized || ServerActions.queryStack == null)
			{
				return;
			}
			if (callback != null)
			{
				int key = CallbackController.cbPurchaseManager.AddCallback(callback, string.Empty, null);
				CallbackController.cbPurchaseManager.SetGold(gold);
				ServerActions.queryStack.SendRequest(Config.CmdCreatorJson.RegisterPurchase(receipt, signature, purchaseId), Config.purchaseUrl, key);
			}
			else
			{
				ServerActions.queryStack.SendRequest(Config.CmdCreatorJson.RegisterPurchase(receipt, signature, purchaseId), Config.purchaseUrl, -1);
			}
		}

		/// <summary>
		/// Drops every callback registered under the pending key and fires that request's error
		/// action, so the caller can leave its loading state. Both fields are then cleared so a
		/// second call does nothing.
		/// </summary>
		public static void StopLoadLastLeaderboard()
		{
			if (lastLeaderboardKey >= 0)
			{
				CallbackController.cbLeaderbordManager.RemoveAllByKey(lastLeaderboardKey);
				if (lastLeaderboardErrEvent != null) {
					lastLeaderboardErrEvent();
				}
				lastLeaderboardKey = -1;
				lastLeaderboardErrEvent = null;
			}
		}

		/// <summary>
		/// Returns with no call when callback is null, and fires errCallback when not initialized.
		/// Any earlier pending board is cancelled first, so only one board request is awaited at a
		/// time.
		/// </summary>
		public static void LoadLeaderboard(int count, string lang, MELeaderboardController.Type type, DataModel.DataSpace.MapId mapId, Action<ICallbackArgument> callback, Action errCallback, int botCount = 0, int step = 0, bool forced = false)
		{
			if (callback == null)
			{
				return;
			}
			if (!ServerActions.isInititialized || ServerActions.queryStack == null)
			{
				if (errCallback != null)
				{
					errCallback();
				}
				return;
			}
			StopLoadLastLeaderboard();
			MELeaderInfo my = MELeaderInfo.GetMy(type, mapId);
			int points = my.points;
			// Cache key built from the numeric type and map, for example type 1 and map 3 give
			// "1.3". For a Country board with lang "en" the key becomes "1.3.en".
			string text = string.Concat(new object[]
			{
				(int)type,
				".",
				(int)mapId
			});
			if (type == MELeaderboardController.Type.Country)
			{
				text = text + "." + lang;
			}
			if (!forced)
			{
				if (cachedLeaderboards.ContainsKey(text))
				{
					// On a cache hit the cached player row is kept unless the local points are
					// higher, but the cached rank number is kept either way. For example, cached
					// 500 points at rank 7 and local 650 points give the local row showing rank 7.
					MELeaderInfo me = (cachedLeaderboards[text].me.points < my.points) ? my : cachedLeaderboards[text].me;
					me.number = cachedLeaderboards[text].me.number;
					cachedLeaderboards[text].me = me;
					CachedLeaderboardArgument cachedArgument = new CachedLeaderboardArgument(cachedLeaderboards[text]);
					callback(cachedArgument);
					return;
				}
			}

			// The wrapper clears the stored error action on success, so a later
			// StopLoadLastLeaderboard does not report an error for a request that has already been
			// answered.
			int num = CallbackController.cbLeaderbordManager.AddCallback(delegate(ICallbackArgument data) 
			{
				lastLeaderboardErrEvent = null;
				callback(data);
			}, text, errCallback);
			lastLeaderboardKey = num;
			lastLeaderboardErrEvent = errCallback;
			// Type and map are recorded so that LeaderBoardLoaded can read them back for this key.
			CallbackController.cbLeaderbordManager.SetCurrentLbType(type);
			CallbackController.cbLeaderbordManager.SetCurrentMapId(mapId);
			switch (type)
			{
			case MELeaderboardController.Type.Facebook:
			{
				// This board type needs FB.IsLoggedIn and a personalisationInfo. Failing either,
				// errCallback is called directly and nothing is sent.
				if (FB.IsLoggedIn)
				{
					DataModel.DataSpace.PersonalisationInfo personalisationInfo = FacebookController.Instance.personalisationInfo;
					if (personalisationInfo != null)
					{
						ServerActions.queryStack.SendRequest(Config.CmdCreatorJson.GetFriendsScores(count, personalisationInfo.FacebookId, personalisationInfo.Friends, mapId, botCount, step), Config.lbUrl, num);
					}
					else
					{
						CallbackController.cbLeaderbordManager.GetErrorCallback(num);
						if (errCallback != null)
						{
							errCallback();
						}
						return;
					}
				}
				else
				{
					CallbackController.cbLeaderbordManager.GetErrorCallback(num);
					if (errCallback != null)
					{
						errCallback();
					}
					return;
				}
				break;
			}
			case MELeaderboardController.Type.Country:
				// Country and plain Global boards both use GetGlobalScores. Country passes the
				// language, and Global passes an empty string when no map is chosen. The player's
				// current points go with every request.
				ServerActions.queryStack.SendRequest(Config.CmdCreatorJson.GetGlobalScores(count, ServerActions.lt.uid, lang, points), Config.lbUrl, num);
				break;
			case MELeaderboardController.Type.Global:
				if (mapId != DataModel.DataSpace.MapId.NoMap)
				{
					ServerActions.queryStack.SendRequest(Config.CmdCreatorJson.GetGlobalTopsByMap(count, ServerActions.lt.uid, mapId, points, botCount, step), Config.lbUrl, num);
				}
				else
				{
					ServerActions.queryStack.SendRequest(Config.CmdCreatorJson.GetGlobalScores(count, ServerActions.lt.uid, string.Empty, points), Config.lbUrl, num);
				}
				break;
			}
		}

		/// <summary>
		/// Nothing is sent during a race, so finished blocks wait for the next call. Keys are
		/// removed in a second loop because changing a Dictionary inside its own foreach throws.
		/// </summary>
		private static void SendCompleted()
		{
			if (DataOwnerSample.DataModel != null && DataOwnerSample.DataModel.RaceManager != null && DataOwnerSample.DataModel.RaceManager.CurrentRace != null)
			{
				return;
			}
			List<int> list = new List<int>();
			foreach (KeyValuePair<int, QueryData> item in sentQueryData)
			{
				if (item.Key != currentBlockIndex && item.Value.isFullDataCollected())
				{
					ServerActions.SignData(item.Value.GetDataToSend(), item.Key);
					list.Add(item.Key);
				}
			}
			foreach (int key in list)
			{
				sentQueryData.Remove(key);
			}
		}

		/// <summary>
		/// Replies whose index is not the last one registered are ignored, so a cancelled or
		/// superseded request never reaches its caller. Rows from data form the main list. The
		/// player's own row replaces my only when its points are at least the local ones; otherwise
		/// it stays in the list as an ordinary row.
		/// </summary>
		public static void LeaderBoardLoaded(JSON[] data, JSON[] lb2, JSON[] mapRacers, int index, int place = 0, string lang = "", int completionDate = -1)
		{
			if (!CallbackController.cbLeaderbordManager.isLastIndex(index))
			{
				return;
			}
			MELeaderboardController.Type lbTypeByKey = CallbackController.cbLeaderbordManager.GetLbTypeByKey(index);
			DataModel.DataSpace.MapId currentMapId = CallbackController.cbLeaderbordManager.GetCurrentMapId(index);
			string keyByIndex = CallbackController.cbLeaderbordManager.GetKeyByIndex(index);
			Action<ICallbackArgument> callback = CallbackController.cbLeaderbordManager.GetCallback(index);
			if (callback == null)
			{
				return;
			}
			List<string> list = new List<string>();
			List<string> list2 = new List<string>();
			List<MELeaderInfo> list3 = new List<MELeaderInfo>();
			List<MELeaderInfo> list4 = new List<MELeaderInfo>();
			int num = 0;
			MELeaderInfo my = MELeaderInfo.GetMy(lbTypeByKey, currentMapId);
			for (int i = 0; i < data.Length; i++)
			{
				MELeaderInfo leaderInfo = MELeaderInfo.FromJSON(data[i]);
				if (lbTypeByKey == MELeaderboardController.Type.Facebook)
				{
					if (FacebookController.Instance != null && FacebookController.Instance.personalisationInfo != null && FacebookController.Instance.personalisationInfo.FacebookId == leaderInfo.facebookId && leaderInfo.points >= my.points)
					{
						leaderInfo.isMe = true;
						my = leaderInfo;
						continue;
					}
				}
				else if (leaderInfo.uniqueId == ServerActions.lt.uid && leaderInfo.points >= my.points)
				{
					leaderInfo.isMe = true;
					my = leaderInfo;
					continue;
				}
				if (lbTypeByKey == MELeaderboardController.Type.Facebook && !string.IsNullOrEmpty(leaderInfo.facebookId))
				{
					list.Add(leaderInfo.facebookId);
				}
				list2.Add(leaderInfo.uniqueId);
				list3.Add(leaderInfo);
			}
			// Secondary rows whose uniqueId already appears in the main list are only counted in
			// num, and the rest form leaderboard2. That count shifts the rank, so place 10 with 2
			// repeated rows gives number 12.
			for (int j = 0; j < lb2.Length; j++)
			{
				MELeaderInfo leaderInfo2 = MELeaderInfo.FromJSON(lb2[j]);
				if (lbTypeByKey == MELeaderboardController.Type.Facebook)
				{
					if (FacebookController.Instance != null && FacebookController.Instance.personalisationInfo != null && FacebookController.Instance.personalisationInfo.FacebookId == leaderInfo2.facebookId && leaderInfo2.points >= my.points)
					{
						leaderInfo2.isMe = true;
						my = leaderInfo2;
						continue;
					}
				}
				else if (leaderInfo2.uniqueId == ServerActions.lt.uid && leaderInfo2.points >= my.points)
				{
					leaderInfo2.isMe = true;
					my = leaderInfo2;
					continue;
				}
				if (list2.Contains(leaderInfo2.uniqueId))
				{
					num++;
				}
				else
				{
					list4.Add(leaderInfo2);
				}
			}
			// Friends with no row get an entry holding only their id and name from FBUtil. Their
			// ids are added to the list so the same friend is not added twice from this array.
			if (lbTypeByKey == MELeaderboardController.Type.Facebook && FacebookController.Instance.personalisationInfo != null && FB.IsLoggedIn)
			{
				string[] friends = FacebookController.Instance.personalisationInfo.Friends;
				List<MELeaderInfo> list5 = new List<MELeaderInfo>();
				for (int k = 0; k < friends.Length; k++)
				{
					string id = friends[k];
					if (!list.Contains(id))
					{
						FBUser user = FBUtil.GetUser(id);
						if (user != FBUtil.NoUser)
						{
							list5.Add(new MELeaderInfo
							{
								facebookId = user.ID,
								facebookName = user.Name
							});
							list.Add(id);
						}
					}
				}
				list3.AddRange(list5);
			}
			List<MELeaderInfo> list6 = new List<MELeaderInfo>();
			// Every mapRacers entry is kept as a bot row without filtering.
			foreach (JSON jSON in mapRacers)
			{
				MELeaderInfo item = MELeaderInfo.FromJSON(jSON);
				list6.Add(item);
			}
			my.number = place + num;
			if (lbTypeByKey == MELeaderboardController.Type.Facebook && DataOwnerSample.DataModel.PersonalisationManager != null && DataOwnerSample.DataModel.PersonalisationManager.PersonalisationInfo != null && FB.IsLoggedIn)
			{
				string[] friends2 = DataOwnerSample.DataModel.PersonalisationManager.PersonalisationInfo.Friends;
				List<MELeaderInfo> list7 = new List<MELeaderInfo>();
				for (int l = 0; l < friends2.Length; l++)
				{
					string id2 = friends2[l];
					if (!list.Contains(id2))
					{
						FBUser user2 = FBUtil.GetUser(id2);
						if (user2 != FBUtil.NoUser)
						{
							list7.Add(new MELeaderInfo
							{
								facebookId = user2.ID,
								facebookName = user2.Name
							});
						}
					}
				}
				list3.AddRange(list7);
			}
			CachedLeaderboardItem cachedItem = new CachedLeaderboardItem
			{
				me = my,
				leaderboard = list3.ToArray(),
				leaderboard2 = list4.ToArray(),
				bots = list6.ToArray(),
				type = lbTypeByKey,
				time = completionDate
			};
            // The completion time is kept only for Map6 and is set to -1 for every other map.
            if (currentMapId != DataModel.DataSpace.MapId.Map6)
            {
                cachedItem.time = -1;
            }
			// An empty main list is still delivered to the callback but is not cached, so the next
			// LoadLeaderboard call asks the server again.
			if (list3.Count > 0)
			{
				if (cachedLeaderboards.ContainsKey(keyByIndex))
				{
					cachedLeaderboards[keyByIndex] = cachedItem;
				}
				else
				{
					cachedLeaderboards.Add(keyByIndex, cachedItem);
				}
			}
			CachedLeaderboardArgument obj = new CachedLeaderboardArgument(cachedItem);

			callback(obj);
		}

		/// <summary>
		/// The reply comes back as AWARDS and is handled by AwardsParser.
		/// </summary>
		public static void AwardsCheck()
		{
			if (ServerActions.isInititialized && ServerActions.online)
			{
				ServerActions.queryStack.SendRequest(Config.CmdCreatorJson.CheckAwards(DataOwnerSample.GetDeviceId()), null, -1);
			}
		}

		/// <summary>
		/// When the request is sent it uses key -1, so the FLAGFLB reply goes to ParseLeaderBoards.
		/// The map from StartRaceTrackOnClick.raceToStartMapId replaces the mapId argument. When
		/// logged in and initialized but personalisationInfo is null, neither branch calls the
		/// callback.
		/// </summary>
		public static void RefreshStandartRaceTop(DataModel.DataSpace.MapId mapId, int count, Callback<DataModel.DataSpace.WeeklyLeaderBoard> callback)
		{
			ServerActions.standartRaceTopCallback = callback;
			if (FB.IsLoggedIn && ServerActions.isInititialized)
			{
				DataModel.DataSpace.PersonalisationInfo personalisationInfo = FacebookController.Instance.personalisationInfo;
				if (personalisationInfo != null)
				{
					mapId = StartRaceTrackOnClick.raceToStartMapId;
					ServerActions.queryStack.SendRequest(Config.CmdCreatorJson.GetFriendsScores(count, personalisationInfo.FacebookId, personalisationInfo.Friends, mapId, 0, 0), Config.lbUrl, -1);
					return;
				}
			}
			else
			{
				DataModel.DataSpace.WeeklyLeaderBoard emptyBoard = new DataModel.DataSpace.WeeklyLeaderBoard
				{
					MapId = mapId,
					Results = new DataModel.DataSpace.WeeklyResult[0]
				};
				Result<DataModel.DataSpace.WeeklyLeaderBoard> obj = new Result<DataModel.DataSpace.WeeklyLeaderBoard>(emptyBoard);
				if (callback != null)
				{
					callback(obj);
				}
			}
		}

		/// <summary>
		/// Asks for 30 rows with 0 points under key -1. When not initialized the callback gets an
		/// empty array at once.
		/// </summary>
		public static void GetGlobalTopsByMap(Action<DataModel.DataSpace.LeaderInfo[]> publicTopsByMapCallback, DataModel.DataSpace.MapId mapId)
		{
			ServerActions.pTopsByMapCallback = publicTopsByMapCallback;
			if (ServerActions.isInititialized)
			{
				ServerActions.queryStack.SendRequest(Config.CmdCreatorJson.GetGlobalTopsByMap(30, ServerActions.lt.uid, mapId, 0, 0, 0), Config.lbUrl, -1);
			}
			else if (publicTopsByMapCallback != null)
			{
				publicTopsByMapCallback(new DataModel.DataSpace.LeaderInfo[0]);
			}
		}

		/// <summary>
		/// After this call dataAvailable returns false and LoadData returns null until the next
		/// USERLOADED.
		/// </summary>
		public static void dataAvailableReset()
		{
			ServerActions.staticDataLoaded = null;
			ServerActions.dataLoaded = string.Empty;
		}

		/// <summary>
		/// The iteration is sent as the request key and echoed back to _lbUpdateCB. This method
		/// does not test isInititialized, so MainInit must already have run. Without a login or
		/// personalisationInfo the callback receives a failed Result "No login/inet".
		/// </summary>
		public static void GetFriendsLeaderBoards(int iteration, int count, Action<int, Result<DataModel.DataSpace.LeaderInfo[]>> _lbUpdateCB)
		{
			ServerActions.flbUpdateCB = _lbUpdateCB;
			if (FB.IsLoggedIn)
			{
				DataModel.DataSpace.PersonalisationInfo personalisationInfo = FacebookController.Instance.personalisationInfo;
				if (personalisationInfo != null)
				{
					ServerActions.queryStack.SendRequest(Config.CmdCreatorJson.GetFriendsScores(count, personalisationInfo.FacebookId, personalisationInfo.Friends, StartRaceTrackOnClick.raceToStartMapId, 0, 0), Config.lbUrl, iteration);
					return;
				}
				Debug.Log("Call null");
				Result<DataModel.DataSpace.LeaderInfo[]> errorResult = new Result<DataModel.DataSpace.LeaderInfo[]>("No login/inet");
				if (_lbUpdateCB != null)
				{
					_lbUpdateCB(iteration, errorResult);
				}
				return;
			}
			else
			{
				Debug.Log("Call null");
				Result<DataModel.DataSpace.LeaderInfo[]> obj = new Result<DataModel.DataSpace.LeaderInfo[]>("No login/inet");
				if (_lbUpdateCB != null)
				{
					_lbUpdateCB(iteration, obj);
				}
			}
		}

		/// <summary>
		/// Resends a request stored as raw text under Config.saveRecordKey to the leaderboard URL,
		/// then deletes the key. The flag is set only after a send, so TaskCompleted keeps calling
		/// this on each non-error line until one succeeds.
		/// </summary>
		public static void CheckSavedLb()
		{
			if (ServerActions.isSavedLbChecked)
			{
				return;
			}
			if (PlayerPrefs.HasKey(Config.saveRecordKey) && ServerActions.isInititialized)
			{
				ServerActions.queryStack.SendRequest(PlayerPrefs.GetString(Config.saveRecordKey), Config.lbUrl);
				PlayerPrefs.DeleteKey(Config.saveRecordKey);
				PlayerPrefs.Save();
				ServerActions.isSavedLbChecked = true;
			}
		}

		/// <summary>
		/// Points are sent as -1. When offline or not initialized the callback gets a failed Result
		/// "offline" instead.
		/// </summary>
		public static void GetGlobalScores(int iteration, int count, string lang, Action<int, Result<DataModel.DataSpace.LeaderBoard>> _lbUpdateCb)
		{
			ServerActions.glbUpdateCB = _lbUpdateCb;
			if (ServerActions.online && ServerActions.isInititialized)
			{
				ServerActions.queryStack.SendRequest(Config.CmdCreatorJson.GetGlobalScores(count, ServerActions.lt.uid, lang, -1), Config.lbUrl, iteration);
			}
			else if (_lbUpdateCb != null)
			{
				_lbUpdateCb(iteration, new Result<DataModel.DataSpace.LeaderBoard>("offline"));
			}
		}

		/// <summary>
		/// Sorts in ascending order of Points. ParseLeaderBoards reverses the list afterwards to
		/// put the highest scores first.
		/// </summary>
		public static int SortByPoints(DataModel.DataSpace.LeaderInfo a, DataModel.DataSpace.LeaderInfo b)
		{
			if (a.Points < b.Points)
			{
				return -1;
			}
			if (a.Points > b.Points)
			{
				return 1;
			}
			return 0;
		}

		/// <summary>
		/// Builds a LeaderInfo for each row. Nickname and FacebookId come from different fields for
		/// global and non-global replies. The player's own row is taken out as leaderInfo: by uid
		/// when global, or by FB.UserId when not. Each other row goes into the list, and into the
		/// weekly results too when it carries the asked map.
		/// </summary>
		private static void ParseLeaderBoards(int iteration, JSON[] lbs, string country, bool isGlobal = false, int place = -1, DataModel.DataSpace.MapId mapId = DataModel.DataSpace.MapId.NoMap, int award = 0, int completionDate = 0)
		{
			List<DataModel.DataSpace.LeaderInfo> list = new List<DataModel.DataSpace.LeaderInfo>();
			List<DataModel.DataSpace.WeeklyResult> list2 = new List<DataModel.DataSpace.WeeklyResult>();
			DataModel.DataSpace.LeaderInfo leaderInfo = null;
			JSON[] array = lbs;
			for (int i = 0; i < array.Length; i++)
			{
				JSON jSON = array[i];
				DataModel.DataSpace.LeaderInfo leaderInfo2 = new DataModel.DataSpace.LeaderInfo();
				leaderInfo2.CarsCounter = jSON.ToInt(Config.Parameters.count);
				leaderInfo2.FacebookId = ((!isGlobal) ? jSON.ToString("fb") : string.Empty);
				leaderInfo2.Level = jSON.ToInt("level");
				leaderInfo2.NickName = ((!isGlobal) ? jSON.ToString("nickName") : jSON.ToString(Config.Parameters.name));
				leaderInfo2.Points = jSON.ToInt("points");
				leaderInfo2.RacesCounter = jSON.ToInt("racesCounter");
				if (isGlobal && jSON.ToString(Config.Parameters.uid) == ServerActions.lt.uid)
				{
					// A higher server score for the player's own global row raises the local
					// gamedatas.Points. A lower one leaves it as it is.
					if (leaderInfo2.Points > DataOwnerSample.DataModel.gamedatas.Points)
					{
						DataOwnerSample.DataModel.gamedatas.Points = leaderInfo2.Points;
					}
					leaderInfo = leaderInfo2;
				}
				else if (FB.IsLoggedIn && !string.IsNullOrEmpty(FB.UserId) && FB.UserId == leaderInfo2.FacebookId && !isGlobal)
				{
					leaderInfo = leaderInfo2;
				}
				else
				{
					list.Add(leaderInfo2);
					if (mapId != DataModel.DataSpace.MapId.NoMap && jSON.ToInt(Config.Parameters.mapId) == (int)mapId && jSON.fields.ContainsKey(Config.Parameters.mapId))
					{
						list2.Add(new DataModel.DataSpace.WeeklyResult
						{
							Points = leaderInfo2.Points,
							FacebookId = leaderInfo2.FacebookId
						});
					}
				}
			}
			list.Sort(new Comparison<DataModel.DataSpace.LeaderInfo>(ServerActions.SortByPoints));
			list.Reverse();
			if (ServerActions.glbUpdateCB != null && isGlobal)
			{
				DataModel.DataSpace.LeaderBoard leaderBoard = new DataModel.DataSpace.LeaderBoard();
				leaderBoard.Leaders = list.ToArray();
				leaderBoard.Country = country;
				// The server place is turned into a 1-based rank, so 4 becomes 5, while -1 stays
				// -1 to mean no place.
				leaderBoard.Place = ((place != -1) ? (place + 1) : place);
				if (leaderInfo == null)
				{
					// Without an own row, the local game data stands in for the player on the
					// board.
					leaderInfo = DataOwnerSample.DataModel.gamedatas.ToLeaderInfo();
				}
				leaderBoard.MyInfo = leaderInfo;
				Result<DataModel.DataSpace.LeaderBoard> obj = new Result<DataModel.DataSpace.LeaderBoard>(leaderBoard);
				ServerActions.glbUpdateCB(iteration, obj);
			}
			if (ServerActions.flbUpdateCB != null && !isGlobal && mapId == DataModel.DataSpace.MapId.NoMap)
			{
				Result<DataModel.DataSpace.LeaderInfo[]> friendsResult = new Result<DataModel.DataSpace.LeaderInfo[]>(list.ToArray());
				ServerActions.flbUpdateCB(iteration, friendsResult);
			}
			// The weekly board fills Results and LastResults from the same rows. The player's
			// points come from the own row, or are 0 when there is none.
			if (ServerActions.standartRaceTopCallback != null && !isGlobal && mapId != DataModel.DataSpace.MapId.NoMap)
			{
				DataModel.DataSpace.WeeklyLeaderBoard weeklyBoard = new DataModel.DataSpace.WeeklyLeaderBoard
				{
					MapId = mapId,
					PersonPointsFB = ((leaderInfo != null) ? leaderInfo.Points : 0),
					PersonPoints = ((leaderInfo != null) ? leaderInfo.Points : 0),
					PersonPointsGlobal = ((leaderInfo != null) ? leaderInfo.Points : 0),
					Results = list2.ToArray(),
					LastResults = list2.ToArray()
				};
				if (leaderInfo != null)
				{
					weeklyBoard.PersonPoints = leaderInfo.Points;
					weeklyBoard.LastPersonPoints = leaderInfo.Points;
				}
				else
				{
					weeklyBoard.PersonPoints = 0;
					weeklyBoard.LastPersonPoints = 0;
				}
				weeklyBoard.FinishDateTime = completionDate;
				weeklyBoard.MapId = mapId;
				if (ServerActions.standartRaceTopCallback != null)
				{
					ServerActions.standartRaceTopCallback(new Result<DataModel.DataSpace.WeeklyLeaderBoard>(weeklyBoard));
				}
			}
		}

		/// <summary>
		/// Only runs when initialized. The score request is signed with Md5Calc by a SaveTask run
		/// through TaskThreading, and the continuation sends its result to the leaderboard URL.
		/// Friends is an empty array when not logged in.
		/// </summary>
		public static void PostLeadeboardItem(MELeaderInfo li, DataModel.DataSpace.MapId mapId)
		{
			if (ServerActions.isInititialized)
			{
				List<Func<JSON, string>> list = new List<Func<JSON, string>>();
				list.Add(new Func<JSON, string>(Crypto.Md5Calc.GetSignedData));
				string[] friends = new string[0];
				if (FB.IsLoggedIn)
				{
					DataModel.DataSpace.PersonalisationInfo personalisationInfo = FacebookController.Instance.personalisationInfo;
					if (personalisationInfo != null)
					{
						friends = personalisationInfo.Friends;
					}
				}
				GenericTask.SaveTask data = new GenericTask.SaveTask(list, Config.CmdCreatorJson.PostScores(li, DataOwnerSample.GetDeviceId(), mapId, friends));
				TaskThreading.AddTask<GenericTask.SaveTask, GenericTask.SaveTask>(new Func<GenericTask.SaveTask, GenericTask.SaveTask>(ServerActions.SecondaryThreadExecutor<GenericTask.SaveTask>), delegate(GenericTask.SaveTask s)
				{
					ServerActions.queryStack.SendRequest(s.result, Config.lbUrl);
				}, data);
			}
		}

		/// <summary>
		/// Overwrites li.NickName on the caller's object, using FacebookController's user name when
		/// FB.IsLoggedIn and the account name otherwise. Unlike PostLeadeboardItem, friends stays
		/// null without a login, and the map is sent as its integer in string form.
		/// </summary>
		public static void SaveLeaderBoard(DataModel.DataSpace.LeaderInfo li, DataModel.DataSpace.MapId mapId)
		{
			if (ServerActions.isInititialized)
			{
				List<Func<JSON, string>> list = new List<Func<JSON, string>>();
				list.Add(new Func<JSON, string>(Crypto.Md5Calc.GetSignedData));
				string[] friends = null;
				if (FB.IsLoggedIn)
				{
					DataModel.DataSpace.PersonalisationInfo personalisationInfo = FacebookController.Instance.personalisationInfo;
					if (personalisationInfo != null)
					{
						friends = personalisationInfo.Friends;
					}
					li.NickName = FacebookController.Instance.User.Name;
				}
				else
				{
					li.NickName = DataOwnerSample.DataModel.Account.userName;
				}
				List<Func<JSON, string>> signers = list;
				DataModel.DataSpace.LeaderInfo leaderInfo = li;
				string deviceId = DataOwnerSample.GetDeviceId();
				int mapIndex = (int)mapId;
				GenericTask.SaveTask data = new GenericTask.SaveTask(signers, Config.CmdCreatorJson.PostScores(leaderInfo, deviceId, mapIndex.ToString(), friends));
				TaskThreading.AddTask<GenericTask.SaveTask, GenericTask.SaveTask>(new Func<GenericTask.SaveTask, GenericTask.SaveTask>(ServerActions.SecondaryThreadExecutor<GenericTask.SaveTask>), delegate(GenericTask.SaveTask s)
				{
					ServerActions.queryStack.SendRequest(s.result, Config.lbUrl);
				}, data);
			}
		}

		/// <summary>
		/// The bundle version is added as a query string, for example "News.json?42".
		/// FileDownloaded removes it before matching the name.
		/// </summary>
		public static void CheckNews(string url, bool forced = false)
		{
			if (ServerActions.newsChecked && !forced)
			{
				return;
			}
			if (ServerActions.queryStack != null)
			{
				ServerActions.queryStack.GetFile(url, "News.json?" + CurrentBundle.versionInt.ToString(), new Action<string, string>(ServerActions.FileDownloaded));
			}
		}

		public static void CheckOffers(string url, bool forced = false)
		{
			if (ServerActions.offersChecked && !forced)
			{
				return;
			}
			if (ServerActions.queryStack != null)
			{
				ServerActions.queryStack.GetFile(url, "Offers.xml?" + CurrentBundle.versionInt.ToString(), new Action<string, string>(ServerActions.FileDownloaded));
			}
		}

		/// <summary>
		/// Versions.json is requested with no version suffix.
		/// </summary>
		public static void CheckVersion(string url, bool forced = false)
		{
			if (ServerActions.versionChecked && !forced)
			{
				return;
			}
			if (ServerActions.queryStack != null)
			{
				ServerActions.queryStack.GetFile(url, "Versions.json", new Action<string, string>(ServerActions.FileDownloaded));
			}
		}

		/// <summary>
		/// Splits at '?', and Split always returns at least one element, so "Offers.xml?42" becomes
		/// "Offers.xml". Names that match none of the three cases are ignored.
		/// </summary>
		private static void FileDownloaded(string content, string filename)
		{
			string[] array = filename.Split(new char[]
			{
				"?"[0]
			});
			if (array.Length > 0)
			{
				filename = array[0];
			}
			switch (filename)
			{
			case "Versions.json":
				ServerActions.VersionCheck(content);
				break;
			case "Offers.xml":
				ServerActions.OffersCheck(content);
				break;
			case "News.json":
				ServerActions.NewsCheck(content);
				break;
			}
		}

		public static bool IsOffersChecked()
		{
			return ServerActions._offersChecked;
		}

		/// <summary>
		/// Runs OffersCheck with no downloaded content, so what it parses depends on what Offers
		/// keeps in its cache.
		/// </summary>
		public static void CheckCachedOffers()
		{
			ServerActions.OffersCheck(string.Empty);
		}

		public static bool IsNewsChecked()
		{
			return ServerActions._newsChecked;
		}

		public static void CheckCachedNews()
		{
			ServerActions.NewsCheck(string.Empty);
		}

		/// <summary>
		/// The content is written to the cache and read back, so parsing works from the cache copy.
		/// It reads the "android" section, then the array named by the current language in upper
		/// case, such as "GERMAN". When that key is missing it uses "ENGLISH". Items that
		/// MENews.ParseData rejects are dropped.
		/// </summary>
		public static void NewsCheck(string content)
		{
			if (DataOwnerSample.Instance == null)
			{
				return;
			}
			MENews.SaveToCache(content);
			content = MENews.LoadFromCache();
			JSON jSON = null;
			if (string.IsNullOrEmpty(content))
			{
				jSON = new JSON();
			}
			else
			{
				jSON = new JSON
				{
					serialized = content.Trim()
				};
			}
			string @default = "android";
			if (!string.IsNullOrEmpty(@default) && jSON.fields.Count > 0)
			{
				string text = Localization.instance.currentLanguage.ToUpper();
				JSON jSON2 = jSON.ToJSON(@default);
				if (jSON2 != null)
				{
					if (!jSON2.fields.ContainsKey(text))
					{
						text = "ENGLISH";
					}
					JSON[] array = jSON2.ToArray<JSON>(text.ToUpper());
					if (array != null && array.Length > 0)
					{
						List<MENews.NewsItem> list = new List<MENews.NewsItem>();
						JSON[] array2 = array;
						for (int i = 0; i < array2.Length; i++)
						{
							JSON item = array2[i];
							MENews.NewsItem newsItem = MENews.ParseData(item);
							if (newsItem != null)
							{
								list.Add(newsItem);
							}
						}
						DataOwnerSample.Instance.news = list.ToArray();
						DataOwnerSample.Instance.newsChanged = true;
					}
				}
			}
			// Set even when nothing was parsed, so RaiseError will not parse the cache again. It
			// is not set when the early return runs because Instance was null.
			ServerActions._newsChecked = true;
		}

		/// <summary>
		/// Follows the same cache round trip as NewsCheck. Here the offer array sits directly under
		/// the "android" key, and DataOwnerSample.CheckOffers runs only when at least one offer was
		/// present.
		/// </summary>
		private static void OffersCheck(string content)
		{
			if (DataOwnerSample.Instance == null)
			{
				return;
			}
			Offers.SaveToCache(content);
			content = Offers.LoadFromCache();
			JSON jSON = null;
			if (string.IsNullOrEmpty(content))
			{
				jSON = new JSON();
			}
			else
			{
				jSON = new JSON
				{
					serialized = content.Trim()
				};
			}
			string @default = "android";
			if (!string.IsNullOrEmpty(@default) && jSON.fields.Count > 0)
			{
				JSON[] array = jSON.ToArray<JSON>(@default);
				if (array != null && array.Length > 0)
				{
					List<Offers.Offer> list = new List<Offers.Offer>();
					JSON[] array2 = array;
					for (int i = 0; i < array2.Length; i++)
					{
						JSON item = array2[i];
						Offers.Offer offer = Offers.ParseData(item);
						if (offer != null)
						{
							list.Add(offer);
						}
					}
					DataOwnerSample.Instance.offers = list.ToArray();
					DataOwnerSample.CheckOffers();
				}
			}
			ServerActions._offersChecked = true;
		}

		private static void VersionCheck(string content)
		{
			if (DataOwnerSample.Instance == null)
			{
				return;
			}
			if (DataOwnerSample.DataModel == null)
			{
				return;
			}
			JSON jSON = null;
			if (string.IsNullOrEmpty(content))
			{
				jSON = new JSON();
			}
			else
			{
				jSON = new JSON
				{
					serialized = content.Trim()
				};
			}
			string @default = "android";
			if (jSON.fields.Count == 0)
			{
				return;
			}
			JSON jSON2 = jSON.ToJSON(@default);
			if (jSON2 == null)
			{
				return;
			}
			// Uses the section for the lower-cased country code when one exists, and
			// Config.defaultLang otherwise.
			string text = AdMobPluginDemoScript.CountryCode.ToLower();
			JSON jSON3;
			if (text != null && jSON2.fields.ContainsKey(text))
			{
				jSON3 = jSON2.ToJSON(text);
			}
			else
			{
				jSON3 = jSON2.ToJSON(Config.defaultLang);
			}
			int num = (jSON3.ToInt("version") != 0) ? jSON3.ToInt("version") : 0;
			bool critical = jSON3.fields.ContainsKey("critical") && jSON3.ToBoolean("critical");
			// An empty update URL falls back to Config.defaultDLUrl.
			string url = (!string.IsNullOrEmpty(jSON3.ToString(Config.updUrl))) ? jSON3.ToString(Config.updUrl) : Config.defaultDLUrl;
			url = string.IsNullOrEmpty(url) ? Config.defaultDLUrl : url;
			// A missing or zero version never triggers an update. For example, a local
			// versionStrong of 41 and a server value of 42 set the update fields and show the
			// popup, while 41 against 41 does nothing.
			if (CurrentBundle.versionStrong < num && num != 0)
			{
				DataOwnerSample.Instance.updateNeeded = true;
				DataOwnerSample.Instance.isCritical = critical;
				DataOwnerSample.Instance.version = num;
				DataOwnerSample.Instance.url = url;
				DataOwnerSample.Instance.CheckForUpdatePopup();
			}
		}

		public static bool dataAvailable()
		{
			return !string.IsNullOrEmpty(ServerActions.dataLoaded);
		}

		/// <summary>
		/// Undoes the base64 and zip layers and returns raw bytes. Turning those bytes back into
		/// objects is left to the caller.
		/// </summary>
		public static byte[] LoadData()
		{
			if (string.IsNullOrEmpty(ServerActions.dataLoaded))
			{
				return null;
			}
			byte[] data = Convert.FromBase64String(ServerActions.dataLoaded);
			return Zip.UnZipIt(data, "data");
		}

		public static bool isOnline()
		{
			return ServerActions.online;
		}

		/// <summary>
		/// Opens a new block and its QueryData. AddSerializationTask calls made afterwards join
		/// this block until EndBlock.
		/// </summary>
		public static void StartBlock()
		{
			if (!ServerActions.loadCompleted)
			{
				return;
			}
			if (ServerActions.isBlockOpened)
			{
				return;
			}
			ServerActions.currentBlockIndex++;
			ServerActions.isBlockOpened = true;
			ServerActions.sentQueryData.Add(ServerActions.currentBlockIndex, new QueryData(ServerActions.currentBlockIndex, false));
		}

		/// <summary>
		/// Closing the block lets SendCompleted flush earlier finished blocks. The block just
		/// closed stays until currentBlockIndex moves on.
		/// </summary>
		public static void EndBlock()
		{
			ServerActions.isBlockOpened = false;
			ServerActions.SendCompleted();
		}

		/// <summary>
		/// Cached offers and news are parsed first, so content exists before any network reply. The
		/// QueryStack is created only once, with TaskCompleted as its reply handler. A stored
		/// "fuelRespawn" value replaces the default base. onSucsess runs before the log callback is
		/// registered.
		/// </summary>
		public static void MainInit(Action onSucsess, Action onError)
		{
			ServerActions.CheckCachedOffers();
			ServerActions.CheckCachedNews();
			if (ServerActions.queryStack == null)
			{
				ServerActions.queryStack = new QueryStack();
				ServerActions.queryStack.SetCallback(new Action<int, string, string>(ServerActions.TaskCompleted));
				ServerActions.queryStack.InitQueryStack();
			}
			if (ServerActions.ebs == null)
			{
				ServerActions.ebs = new GameObject
				{
					name = "EndBlockScript"
				}.AddComponent<EndBlockScript>();
			}
			ServerActions.isInititialized = (ServerActions.queryStack != null);
			if (CheatToolkit.HasKey("fuelRespawn"))
			{
				ServerActions.fuelRespawnTime = (long)CheatToolkit.GetInt("fuelRespawn", 0);
			}
			if (ServerActions.isInititialized)
			{
				onSucsess();
				Application.RegisterLogCallback(new Application.LogCallback(ServerActions.HandleLog));
			}
			else
			{
				onError();
			}
		}

		/// <summary>
		/// Clears online until a login reply arrives. The byDeviceId mode stores the callbacks and
		/// returns without sending. The URL reply calls this again with the saved lt and callbacks
		/// after Config.url has changed.
		/// </summary>
		public static void TryToLogin(LoginType loginType, Action<bool> onComplete, Action<LoginError> onError)
		{
			ServerActions.online = false;
			ServerActions.onError = onError;
			ServerActions.onComplete = onComplete;
			ServerActions.lt = loginType;
			if (loginType.mode == Config.LoginMode.byDeviceId)
			{
				Debug.Log("Registration not implemented now! (included into login scheme)");
				return;
			}
			ServerActions.queryStack.SendRequest(Config.CmdCreatorJson.Login(loginType), null, -1);
		}

		/// <summary>
		/// Output is BinaryFormatter bytes zipped under the entry name "data". Deserialize expects
		/// exactly that layout. Null input gives null.
		/// </summary>
		public static byte[] Serialize(object inputData)
		{
			if (inputData == null)
			{
				return null;
			}
			MemoryStream memoryStream = new MemoryStream();
			BinaryFormatter binaryFormatter = new BinaryFormatter();
			binaryFormatter.Serialize(memoryStream, inputData);
			byte[] array = memoryStream.ToArray();
			memoryStream.Close();
			return Zip.ZipIt(array, "data");
		}

		/// <summary>
		/// Unzips, then deserializes through SaveDataBinder. DataSerialize.corrector is reset to 0
		/// even when the unzip gives null, but not when the input itself is null.
		/// </summary>
		public static object Deserialize(byte[] inputBytes)
		{
			if (inputBytes == null)
			{
				return null;
			}
			object obj = null;
			byte[] array = Zip.UnZipIt(inputBytes, "data");
			if (array != null)
			{
				MemoryStream memoryStream = new MemoryStream(array);
				BinaryFormatter binaryFormatter = new BinaryFormatter();
				binaryFormatter.Binder = new SaveDataBinder();
				obj = binaryFormatter.Deserialize(memoryStream);
				memoryStream.Close();
			}
			DataSerialize.corrector = 0f;
			return obj;
		}

		/// <summary>
		/// The data that Deserialize reads from the server is made of the game's own classes,
		/// primitives and strings, and arrays and lists of them; a stream that names any other type
		/// is refused before that type is made.
		/// </summary>
		private sealed class SaveDataBinder : SerializationBinder
		{
			/// <summary>
			/// The type is resolved as "typeName, assemblyName". A name that does not resolve is
			/// refused the same way as a type outside the allowed set.
			/// </summary>
			public override Type BindToType(string assemblyName, string typeName)
			{
				Type type = Type.GetType(typeName + ", " + assemblyName);
				if (type == null || !IsSaveDataType(type))
				{
					throw new SerializationException("Type not allowed in saved data: " + typeName);
				}
				return type;
			}

			/// <summary>
			/// Arrays and List&lt;&gt; are unwrapped down to their element type, so
			/// List&lt;int[]&gt; goes to int[] and then to int, which is accepted. A Dictionary or
			/// any other generic defined outside the SaveDatas assembly is refused.
			/// </summary>
			private static bool IsSaveDataType(Type type)
			{
				if (type.IsArray)
				{
					return IsSaveDataType(type.GetElementType());
				}
				if (type.IsGenericType && type.GetGenericTypeDefinition() == typeof(List<>))
				{
					return IsSaveDataType(type.GetGenericArguments()[0]);
				}
				return type.Assembly == typeof(SaveDatas).Assembly || type.IsPrimitive || type == typeof(string);
			}
		}

		/// <summary>
		/// Follows the same guards as SaveStaticNow. The header carries category, key, "fb" for the
		/// byFacebookId login mode, the next query id and an optional forced flag. For example,
		/// currentIndex 5 gives this task id 6.
		/// </summary>
		public static void AddSerializationTask<T>(T data, ValidationCategory vc, GenericTask.AdditionalKey ak = GenericTask.AdditionalKey.Default, bool forced = false) where T : ServerInit.IBaseInit
		{
			if (!ServerActions.online)
			{
				return;
			}
			if (DataOwnerSample.Instance == null)
			{
				return;
			}
			if (DataOwnerSample.DataModel == null)
			{
				return;
			}
			if (DataOwnerSample.DataModel.RaceManager.CurrentRace != null)
			{
				return;
			}
			if (DataOwnerSample.Instance.isDataAvailable)
			{
				return;
			}
			List<Func<T, JSON>> list = new List<Func<T, JSON>>();
			list.Add(new Func<T, JSON>(ServerActions.SerializeToJSON<T>));
			JSON jSON = new JSON();
			jSON["typeObj"] = (int)vc;
			jSON["idObj"] = (int)ak;
			if (ServerActions.lt.mode == Config.LoginMode.byFacebookId)
			{
				jSON["fb"] = ServerActions.lt.fb;
			}
			jSON[Config.Parameters.globalQueryId] = ++ServerActions.currentIndex;
			if (forced)
			{
				jSON["forced"] = true;
			}
			GenericTask.SerializeTask<T> data2 = new GenericTask.SerializeTask<T>(data, list, ServerActions.currentBlockIndex, vc, ak, jSON);
			// The task is counted in the current block's QueryData, or a QueryData is created for
			// that index, before the worker runs. SerializationCompleted then finds the block
			// waiting.
			if (ServerActions.sentQueryData.ContainsKey(ServerActions.currentBlockIndex))
			{
				ServerActions.sentQueryData[ServerActions.currentBlockIndex].countTasksInc(false);
			}
			else
			{
				ServerActions.sentQueryData.Add(ServerActions.currentBlockIndex, new QueryData(ServerActions.currentBlockIndex, false));
			}
			TaskThreading.AddTask<GenericTask.SerializeTask<T>, GenericTask.SerializeTask<T>>(new Func<GenericTask.SerializeTask<T>, GenericTask.SerializeTask<T>>(ServerActions.SecondaryThreadExecutor<GenericTask.SerializeTask<T>>), new Action<GenericTask.SerializeTask<T>>(ServerActions.SerializationCompleted<T>), data2);
		}

		/// <summary>
		/// Runs the task's Execute on the worker and returns the same task, so the completion
		/// handler receives it with its results filled in.
		/// </summary>
		private static T1 SecondaryThreadExecutor<T1>(T1 task) where T1 : GenericTask.ITask
		{
			task.Execute();
			return task;
		}

		/// <summary>
		/// SaveBinary writes the object. Flush comes before ToArray so that buffered bytes are
		/// included. The bytes are then zipped and stored as base64 in the binData field.
		/// </summary>
		private static JSON SerializeToJSON<T>(T task) where T : ServerInit.IBaseInit
		{
			MemoryStream memoryStream = new MemoryStream();
			BinaryWriter binaryWriter = new BinaryWriter(memoryStream);
			task.SaveBinary(binaryWriter);
			binaryWriter.Flush();
			byte[] array = memoryStream.ToArray();
			binaryWriter.Close();
			memoryStream.Close();
			byte[] data = Zip.ZipIt(array, "data");
			JSON result = new JSON();
			result[Config.Parameters.binData] = Convert.ToBase64String(data);
			return result;
		}

		/// <summary>
		/// A missing block index means the block was already flushed and removed. The result is
		/// then logged and dropped.
		/// </summary>
		private static void SerializationCompleted<T>(GenericTask.SerializeTask<T> data) where T : ServerInit.IBaseInit
		{
			int blockIndex = data.blockIndex;
			if (!ServerActions.sentQueryData.ContainsKey(blockIndex))
			{
				Debug.LogError("SerializationCompleted: sentQueryData not contains key : " + blockIndex);
				return;
			}
			ServerActions.sentQueryData[blockIndex].AddResult(data.result);
			ServerActions.SendCompleted();
		}

		/// <summary>
		/// Packs the block's queries into as few batches as the Config.MaxLength limit allows and
		/// signs each batch on a worker thread. SendData then sends the batches.
		/// </summary>
		private static void SignData(List<JSON> data, int blockIndex)
		{
			JSON[] data2 = data.ToArray();
			List<Func<JSON[], int, JSON[]>> list = new List<Func<JSON[], int, JSON[]>>();
			// Null or empty input gives null. A new batch starts when the current one plus the
			// next query would exceed the limit. Ignoring wrapper overhead, a limit of 100 with
			// queries of 40, 50 and 30 puts the third in a second batch, since 90 plus 30 is over
			// 100. A single query over the limit is logged and still sent in a batch of its own.
			list.Add(delegate(JSON[] t, int bIndex)
			{
				if (t == null)
				{
					return null;
				}
				if (t.Length == 0)
				{
					return null;
				}
				List<JSON> list2 = new List<JSON>();
				JSON jSON = new JSON();
				List<JSON> list3 = new List<JSON>();
				int num = 0;
				for (int i = 0; i < t.Length; i++) 
				{
					JSON jSON2 = t[i];
					if (list3.Count == 0)
					{
						jSON = new JSON();
					}
					if (jSON.serialized.Length + jSON2.serialized.Length > Config.MaxLength)
					{
						if (list3.Count == 0)
						{
							Debug.LogError("QueryData.GetDataToSend: query length > max length");
						}
						else
						{
							list2.Add(jSON);
							list3.Clear();
							jSON = new JSON();
						}
					}
					num++;
					list3.Add(jSON2);
					jSON[Config.Parameters.data] = list3.ToArray();
				}
				if (list3.Count > 0)
				{
					list2.Add(jSON);
				}
				for (int j = 0; j < list2.Count; j++)
				{
					list2[j] = Crypto.Md5Calc.GetSignedJSON(list2[j]);
				}
				return list2.ToArray();
			});
			GenericTask.SendTask data3 = new GenericTask.SendTask(list, data2, blockIndex);
			TaskThreading.AddTask<GenericTask.SendTask, GenericTask.SendTask>(new Func<GenericTask.SendTask, GenericTask.SendTask>(ServerActions.SecondaryThreadExecutor<GenericTask.SendTask>), new Action<GenericTask.SendTask>(ServerActions.SendData), data3);
		}

		/// <summary>
		/// The first batch is tagged bStart and the last bEnd with the block index, so a single
		/// batch carries both. Every batch gets the game id and uid and is sent with key -1.
		/// </summary>
		private static void SendData(GenericTask.SendTask data)
		{
			for (int i = 0; i < data.results.Length; i++)
			{
				JSON jSON = data.results[i];
				if (i == 0)
				{
					jSON[Config.Parameters.bStart] = data.blockIndex;
				}
				if (i == data.results.Length - 1)
				{
					jSON[Config.Parameters.bEnd] = data.blockIndex;
				}
				jSON[Config.Parameters.gameId] = Config.gameId;
				jSON[Config.Parameters.uid] = ServerActions.lt.uid;
				ServerActions.queryStack.SendRequest(jSON, null, -1);
			}
		}

		/// <summary>
		/// Appends each award, then asks DataOwnerSample.Instance to show award popups, so Instance
		/// must be set.
		/// </summary>
		private static void AwardsParser(JSON[] data)
		{
			JSON[] array = data;
			for (int i = 0; i < array.Length; i++)
			{
				JSON jSON = array[i];
				ServerActions.awards.Add(new Awards
				{
					awardType = (AwardTypes)jSON.ToInt(Config.Parameters.awardType),
					value = jSON.ToInt(Config.Parameters.value),
					windowType = (WindowTypes)jSON.ToInt(Config.Parameters.windowType)
				});
			}
			DataOwnerSample.Instance.CheckForAwardPopups();
		}

		/// <summary>
		/// Errors for the three leaderboard commands only call the error callback registered under
		/// the iteration. Any other error falls back to cached news and offers if they were not
		/// parsed yet. Errors from the leaderboard URL stop there. All others mark the session
		/// offline and report LoginError.Other.
		/// </summary>
		private static void RaiseError(int iteration, JSON serverData, string fromUrl)
		{
			string text = serverData.ToJSON("data").ToString("cmd");
			if (text == Config.Operations.cmdGetGlobalTopsByMap || text == Config.Operations.cmdGetFriendScores || text == Config.Operations.cmdGetGloabalScores)
			{
				Action error = CallbackController.cbLeaderbordManager.GetErrorCallback(iteration);
				if (error != null)
				{
					error();
				}
				return;
			}
			
			if (!ServerActions._newsChecked)
			{
				ServerActions.NewsCheck(string.Empty);
			}
			if (!ServerActions._offersChecked)
			{
				ServerActions.OffersCheck(string.Empty);
			}
			if (fromUrl == Config.lbUrl)
			{
				return;
			}
			ServerActions.online = false;
			ServerActions.isSavedLbChecked = false;
			ServerActions.currentIndex = -1;
			if (ServerActions.onError != null)
			{
				ServerActions.onError(LoginError.Other);
			}
		}

		/// <summary>
		/// One response can hold several lines. Carriage returns are removed and each non-empty
		/// line is parsed as its own JSON reply. A line with no result field is handled as an
		/// error.
		/// </summary>
		private static void TaskCompleted(int iteration, string res, string fromUrl)
		{
			string[] array = res.Replace("\r", string.Empty).Split(new char[]
			{
				'\n'
			});
			string[] array2 = array;
			for (int i = 0; i < array2.Length; i++)
			{
				string text = array2[i];
				if (string.IsNullOrEmpty(text))
				{
					continue;
				}
				JSON jSON = new JSON();
				jSON.serialized = text;
				string result = jSON.ToString(Config.Parameters.result);
				if (string.IsNullOrEmpty(result))
				{
					ServerActions.RaiseError(iteration, jSON, fromUrl);
					continue;
				}
				result = result.ToUpper();
				// The first reply whose result is not in this list sets the "Identification" pref.
				// That pref later stops USERLOADED from calling onComplete(false).
				if (result != "ERROR" && result != "USERLOADED" && result != "PURCHASERESULT" && result != "URL" && result != "FLAGLB" && result != "FLAGFLB" && result != "awards" && result != "AWARDS" && result != "GTOPSBM" && !PlayerPrefs.HasKey("Identification"))
				{
					PlayerPrefs.SetInt("Identification", 1);
					PlayerPrefs.Save();
				}
				// Any non-error line retries resending the stored score until CheckSavedLb
				// succeeds.
				if (result != "ERROR" && !ServerActions.isSavedLbChecked)
				{
					ServerActions.CheckSavedLb();
				}
				switch (result)
				{
				// The server gives a new base URL. Login is retried there, and version, offers and
				// news are fetched from it unless already checked.
				case "URL":
					Config.url = jSON.ToString("URL");
					ServerActions.TryToLogin(ServerActions.lt, ServerActions.onComplete, ServerActions.onError);
					ServerActions.CheckVersion(Config.url, false);
					ServerActions.CheckOffers(Config.url, false);
					ServerActions.CheckNews(Config.url, false);
					break;
				case "ERROR":
					ServerActions.RaiseError(iteration, jSON, fromUrl);
					break;
				case "NEWUSER":
					ServerActions.online = true;
					// A new user starts with query id 0, so the first save task sends id 1.
					ServerActions.currentIndex = 0;
					break;
				case "USERLOADED":
				{
					JSON jSON2 = jSON.ToJSON(Config.Parameters.data);
					JSON jSON3 = jSON2.ToJSON("staticData");
					string text2 = jSON2.ToString("sd");
					ServerActions.date = jSON2.ToString("ts");
					ServerActions.userWasYesterday = jSON2.ToBoolean("yest");
					ServerActions.loggedIn = true;
					// Loader runs before online is set and before awards are parsed, so its popup
					// check sees the new data.
					ServerActions.Loader(jSON.ToArray<JSON>(Config.Parameters.resultData), text2);
					ServerActions.AwardsParser(jSON.ToArray<JSON>("awards"));
					ServerActions.userName = jSON2.ToString("name");
					if (DataOwnerSample.DataModel != null && string.IsNullOrEmpty(DataOwnerSample.DataModel.gamedatas.userName) && !string.IsNullOrEmpty(ServerActions.userName))
					{
						DataOwnerSample.DataModel.gamedatas.userName = ServerActions.userName;
					}
					ServerActions.online = true;
					ServerActions.currentIndex = jSON.ToJSON(Config.Parameters.data).ToInt(Config.Parameters.currentQueryId);
					// The completion callback runs only while no "Identification" pref exists.
					// Otherwise award popups are checked directly.
					if (ServerActions.onComplete != null && !PlayerPrefs.HasKey("Identification"))
					{
						ServerActions.onComplete(false);
					}
					else if (DataOwnerSample.Instance != null && DataOwnerSample.DataModel != null)
					{
						DataOwnerSample.Instance.CheckForAwardPopups();
					}
					// A server "fuelRespawn" value replaces the base and is stored through
					// CheatToolkit, so the next MainInit starts from it.
					if (jSON3.fields.ContainsKey("fuelRespawn"))
					{
						int num = jSON3.ToInt("fuelRespawn");
						ServerActions.fuelRespawnTime = num;
						CheatToolkit.SetInt("fuelRespawn", num);
						CheatToolkit.Save();
					}
					break;
				}
				case "INIT":
					// online is set first so that the AddSerializationTask call below passes its
					// online guard and sends gamedatas at once.
					ServerActions.online = true;
					ServerActions.date = jSON.ToJSON(Config.Parameters.data).ToString("ts");
					ServerActions.userWasYesterday = false;
					ServerActions.loggedIn = true;
					ServerActions.currentIndex = jSON.ToJSON(Config.Parameters.data).ToInt(Config.Parameters.currentQueryId);
					ServerActions.AwardsParser(jSON.ToArray<JSON>("awards"));
					ServerActions.userName = jSON.ToJSON(Config.Parameters.data).ToString("name");
					if (DataOwnerSample.DataModel != null && string.IsNullOrEmpty(DataOwnerSample.DataModel.gamedatas.userName) && !string.IsNullOrEmpty(ServerActions.userName))
					{
						DataOwnerSample.DataModel.gamedatas.userName = ServerActions.userName;
					}
					if (DataOwnerSample.Instance != null && DataOwnerSample.DataModel != null)
					{
						DataOwnerSample.Instance.CheckForAwardPopups();
						ServerActions.AddSerializationTask<DataModel.DataSpace.GameDatas>(DataOwnerSample.DataModel.gamedatas, ValidationCategory.AdvertisingFuel, GenericTask.AdditionalKey.Default, false);
					}
					break;
				case "userUpdated":
					Debug.Log("updated");
					break;
				case "FLAGLB":
				{
					// FLAGLB carries the server place and language, and the completion date is
					// passed as -1.
					JSON jSON4 = jSON.ToJSON(Config.Parameters.data);
					ServerActions.LeaderBoardLoaded(jSON4.ToArray<JSON>("lb"), jSON4.ToArray<JSON>("lb2"), jSON4.ToArray<JSON>("bots"), iteration, jSON4.ToInt("place"), jSON4.ToString("lang"), -1);
					break;
				}
				case "FLAGFLB":
				{
					// endingTime becomes the completion date. Keys other than -1 go to
					// LeaderBoardLoaded with place 0.
					int completionDate = jSON.ToInt("endingTime");
					if (iteration == -1)
					{
						// The weekly board (RefreshStandartRaceTop) asks for the map to start with key -1.
						ServerActions.ParseLeaderBoards(iteration, jSON.ToArray<JSON>(Config.Parameters.resultData), string.Empty, false, -1, StartRaceTrackOnClick.raceToStartMapId, 0, completionDate);
						break;
					}
					ServerActions.LeaderBoardLoaded(jSON.ToArray<JSON>(Config.Parameters.resultData), jSON.ToArray<JSON>("lb2"), jSON.ToArray<JSON>("bots"), iteration, 0, string.Empty, completionDate);
					break;
				}
				case "awards":
				case "AWARDS":
					ServerActions.AwardsParser(jSON.ToArray<JSON>("awards"));
					break;
				case "GTOPSBM":
					ServerActions.LeaderBoardLoaded(jSON.ToArray<JSON>(Config.Parameters.resultData), jSON.ToArray<JSON>("lb2"), jSON.ToArray<JSON>("bots"), iteration, jSON.ToInt("place"), string.Empty, -1);
					break;
				case "PURCHASERESULT":
					// The iteration here is the purchase key that RegisterPurchase registered.
					ServerActions.PurchaseCallback(jSON.ToBoolean("purchaseResult"), iteration);
					break;
				}
			}
		}

		/// <summary>
		/// Builds a LeaderInfo per row and marks the row whose uid matches lt as isMe. FacebookId
		/// is filled only when FB.IsLoggedIn.
		/// </summary>
		private static void GlobalTopsByMapParser(JSON[] data)
		{
			List<DataModel.DataSpace.LeaderInfo> list = new List<DataModel.DataSpace.LeaderInfo>();
			for (int i = 0; i < data.Length; i++)
			{
				JSON jSON = data[i];
				DataModel.DataSpace.LeaderInfo leaderInfo = new DataModel.DataSpace.LeaderInfo();
				leaderInfo.CarsCounter = jSON.ToInt(Config.Parameters.count);
				leaderInfo.FacebookId = ((!FB.IsLoggedIn) ? string.Empty : jSON.ToString("fb"));
				leaderInfo.Level = jSON.ToInt("level");
				leaderInfo.NickName = jSON.ToString(Config.Parameters.name);
				leaderInfo.Points = jSON.ToInt("points");
				leaderInfo.RacesCounter = jSON.ToInt("racesCounter");
				if (jSON.ToString(Config.Parameters.uid) == ServerActions.lt.uid)
				{
					leaderInfo.isMe = true;
				}
				list.Add(leaderInfo);
			}
			if (ServerActions.pTopsByMapCallback != null)
			{
				ServerActions.pTopsByMapCallback(list.ToArray());
			}
		}

		private static void InitTasks()
		{
			ServerActions.queryStack.InitQueryStack();
		}

		/// <summary>
		/// Null or empty data leaves every field as it was. Otherwise the first entry's binData
		/// becomes dataLoaded. A non-empty sd is deserialized, and the "as" cast yields null when
		/// the object is not a SaveDatas.
		/// </summary>
		private static void Loader(JSON[] data, string stData)
		{
			if (data == null)
			{
				return;
			}
			if (data.Length == 0)
			{
				return;
			}
			ServerActions.dataLoaded = data[0].ToString(Config.Parameters.binData);
			if (!string.IsNullOrEmpty(stData))
			{
				ServerActions.staticDataLoaded = (ServerActions.Deserialize(Convert.FromBase64String(stData)) as SaveDatas);
			}
			if (DataOwnerSample.Instance != null && DataOwnerSample.DataModel != null)
			{
				DataOwnerSample.Instance.CheckForPopups();
			}
		}
	}
}
