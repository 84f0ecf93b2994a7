using System;
using System.Collections.Generic;
using DataModel.DataSpace;

namespace ServerActions
{
	/// <summary>
	/// Keeps the callbacks of the server requests that answer later: purchases and leaderboards.
	/// Each callback gets an index, which goes with its request as the query key.
	/// </summary>
	public static class CallbackController
	{
		public static PurchaseCallbackManager cbPurchaseManager = new PurchaseCallbackManager();

		public static LeaderboardCallbackManager cbLeaderbordManager = new LeaderboardCallbackManager();

		/// <summary>
		/// Callbacks by index, each with its category and error callback.
		/// </summary>
		public class CallbackManager : ICallbackControllerItem
		{
			protected Dictionary<int, Action<ICallbackArgument>> callbacks = new Dictionary<int, Action<ICallbackArgument>>();

			protected Dictionary<int, string> keys = new Dictionary<int, string>();

			protected Dictionary<int, Action> errorCallbacks = new Dictionary<int, Action>();

			protected int lastIndex = -1;

			public int AddCallback(Action<ICallbackArgument> callback, string key, Action onError)
			{
				this.lastIndex++;
				this.callbacks[this.lastIndex] = callback;
				this.keys[this.lastIndex] = key;
				this.errorCallbacks[this.lastIndex] = onError;
				return this.lastIndex;
			}

			public Action<ICallbackArgument> GetCallback(int key)
			{
				Action<ICallbackArgument> callback;
				return this.callbacks.TryGetValue(key, out callback) ? callback : null;
			}

			public Action<ICallbackArgument> GetLastCallback(string key)
			{
				for (int i = this.lastIndex; i >= 0; i--)
				{
					string k;
					if (this.keys.TryGetValue(i, out k) && k == key)
					{
						return this.GetCallback(i);
					}
				}
				return null;
			}

			public Action GetErrorCallback(int key)
			{
				Action onError;
				return this.errorCallbacks.TryGetValue(key, out onError) ? onError : null;
			}
		}

		/// <summary>
		/// Purchase callbacks, each with the gold of its purchase.
		/// </summary>
		public class PurchaseCallbackManager : CallbackManager
		{
			private Dictionary<int, int> gold = new Dictionary<int, int>();

			/// <summary>
			/// Sets the gold of the callback added last.
			/// </summary>
			public void SetGold(int gold)
			{
				this.gold[this.lastIndex] = gold;
			}

			public int GetGold(int key)
			{
				int value;
				return this.gold.TryGetValue(key, out value) ? value : 0;
			}
		}

		/// <summary>
		/// Leaderboard callbacks, each with the leaderboard type and map of its request. Only the
		/// latest request is answered.
		/// </summary>
		public class LeaderboardCallbackManager : CallbackManager
		{
			private Dictionary<int, MELeaderboardController.Type> lbTypes = new Dictionary<int, MELeaderboardController.Type>();

			private Dictionary<int, MapId> mapIds = new Dictionary<int, MapId>();

			/// <summary>
			/// Sets the leaderboard type of the callback added last.
			/// </summary>
			public void SetCurrentLbType(MELeaderboardController.Type type)
			{
				this.lbTypes[this.lastIndex] = type;
			}

			/// <summary>
			/// Sets the map of the callback added last.
			/// </summary>
			public void SetCurrentMapId(MapId mapId)
			{
				this.mapIds[this.lastIndex] = mapId;
			}

			public MELeaderboardController.Type GetLbTypeByKey(int key)
			{
				MELeaderboardController.Type type;
				return this.lbTypes.TryGetValue(key, out type) ? type : default(MELeaderboardController.Type);
			}

			public MapId GetCurrentMapId(int key)
			{
				MapId mapId;
				return this.mapIds.TryGetValue(key, out mapId) ? mapId : MapId.NoMap;
			}

			public string GetKeyByIndex(int index)
			{
				string key;
				return this.keys.TryGetValue(index, out key) ? key : string.Empty;
			}

			/// <summary>
			/// Drops the callback of this index and every other one of its category.
			/// </summary>
			public void RemoveAllByKey(int index)
			{
				string key = this.GetKeyByIndex(index);
				List<int> indexes = new List<int>();
				foreach (KeyValuePair<int, string> item in this.keys)
				{
					if (item.Key == index || item.Value == key)
					{
						indexes.Add(item.Key);
					}
				}
				foreach (int i in indexes)
				{
					this.callbacks.Remove(i);
					this.keys.Remove(i);
					this.errorCallbacks.Remove(i);
					this.lbTypes.Remove(i);
					this.mapIds.Remove(i);
				}
			}

			/// <summary>
			/// Whether the index is the latest request and still waits for its answer.
			/// </summary>
			public bool isLastIndex(int index)
			{
				return index == this.lastIndex && this.callbacks.ContainsKey(index);
			}
		}
	}
}
