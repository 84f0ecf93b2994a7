/*
 * A map's sequence of bot leagues, with the current index stored through CheatToolkit under the
 * map name plus "Bots". When the player's global score beats every bot, the index advances and
 * cash is awarded. Past the last league, GetList returns null and nothing more happens.
 */
using System;
using CodeStage.AntiCheat.ObscuredTypes;
using DataModel.DataSpace;
using UnityEngine;
using Random = UnityEngine.Random;

public class MELeaderInfoBotsList : ScriptableObject
{

    [Serializable]
    public class BotList
    {

        public int firstPlacePrizeCash;
        public MELeaderInfo.Bot[] list;
        public int needOfferId = -1;
    }

    public MELeaderInfoBotsList.BotList[] botLists;

    public MapId mapId;

    private MELeaderInfo.Bot[] list;

    public int GetLeagueIndex()
    {
        return CheatToolkit.GetInt(mapId.ToString() + "Bots", 0);
    }

    public BotList GetList()
    {
        int leagueIndex = GetLeagueIndex();
        if (leagueIndex >= botLists.Length)
        {
            return null;
        }
        else
        {
            return botLists[leagueIndex];
        }
        
    }

    public void TryToPurchasePrize()
    {
        int leagueIndex = GetLeagueIndex();

        BotList botList = GetList();
        if (botList != null)
        {
            MELeaderInfo myInfo = MELeaderInfo.GetMy(MELeaderboardController.Type.Global, mapId);

            if (myInfo == null) return;

            // The player needs strictly more points than the best bot, and more than 0 when there
            // are no bots; a tie does not win.
            int bestScore = 0;
            foreach (var botElt in botList.list)
            {
                if (botElt.points > bestScore)
                {
                    bestScore = botElt.points;
                }
            }

            if (myInfo.points > bestScore)
            {
                int oldLeagueIndex = leagueIndex;
                leagueIndex++;
                CheatToolkit.SetInt(mapId.ToString() + "Bots", leagueIndex);

                var lastLeague = (leagueIndex >= botLists.Length);
                DataOwnerSample.DataModel.Account.AddCash(botList.firstPlacePrizeCash);
                // The window gets 1-based league numbers, so leaving index 0 shows 1 → 2.
                MENewItemUnlockedWindow.ShowNewLeague(oldLeagueIndex + 1, leagueIndex + 1, lastLeague, botList.firstPlacePrizeCash);

                // The player's stored score is cleared only when a next league exists.
                if (!lastLeague)
                {
                    MELeaderInfo.ClearMy(MELeaderboardController.Type.Global, mapId);
                }
            }
        }
    }

}
