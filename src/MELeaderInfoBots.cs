/*
 * Asset holding one bot-league entry per map. GetList returns the first entry whose map matches,
 * or null. TryToPurchase forwards to every matching entry.
 */
using DataModel.DataSpace;
using UnityEngine;
using Random = UnityEngine.Random;

public class MELeaderInfoBots : ScriptableObject {


	public MELeaderInfoBotsList[] items;

	public MELeaderInfoBotsList.BotList GetList(MapId mapId){

		foreach (var item in items) {
			if ( item.mapId == mapId ){
				return item.GetList();
			}
		}

		return null;
	}

	public void TryToPurchase ( MapId mapId ){

		foreach (var item in items) {
			if ( item.mapId == mapId ){
				item.TryToPurchasePrize();
			}
		}
	}
}
