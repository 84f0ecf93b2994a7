/*
 * Records a new score outside campaign missions. It compares the score with the locally stored
 * bests for the given type and map and for the global board, and with the Facebook map and global
 * bests when logged in, and saves each best it beats. If any best was beaten, it reports scores to
 * the social leaderboards, posts an entry to the server and updates the cached leaderboard copies
 * with the new points.
 */
using UnityEngine;

public static class UsersScores
{
    public static void Set(MELeaderboardController.Type type, DataModel.DataSpace.MapId mapId, int newScore, bool facebookOnly = false)
    {
	    if (MEMissions.type != MEMissions.Type.Campaign)
	    {
		    // The flag is cleared first and set to 1 only when the per-map best for the given type
		    // improves.
		    PlayerPrefs.SetInt("NewScore", 0);
		    bool unsubmitted = false;
		    MELeaderInfo lastScoreinfo = MELeaderInfo.GetMy(type, mapId);
		    MELeaderInfo globalInfo = MELeaderInfo.GetMy(MELeaderboardController.Type.Global);
		    MELeaderInfo fbLastScoreinfo = MELeaderInfo.GetMy(MELeaderboardController.Type.Facebook, mapId);
		    MELeaderInfo fbGlobalInfo = MELeaderInfo.GetMy(MELeaderboardController.Type.Facebook);
		    // With facebookOnly set, only the Facebook records are compared and saved.
		    if (facebookOnly == false)
		    {
			    if (newScore > lastScoreinfo.points)
			    {
				    unsubmitted = true;
				    lastScoreinfo.points = newScore;
				    MELeaderInfo.SaveToPrefs(type, mapId, lastScoreinfo);
				    PlayerPrefs.SetInt("NewScore", 1);
			    }
			    if (newScore > globalInfo.points)
			    {
				    unsubmitted = true;
				    globalInfo.points = newScore;
				    MELeaderInfo.SaveToPrefs(MELeaderboardController.Type.Global, DataModel.DataSpace.MapId.NoMap, globalInfo);
			    }
		    }
		    if (FB.IsLoggedIn)
		    {
			    if (newScore > fbLastScoreinfo.points)
			    {
				    unsubmitted = true;
				    fbLastScoreinfo.points = newScore;
				    MELeaderInfo.SaveToPrefs(MELeaderboardController.Type.Facebook, mapId, fbLastScoreinfo);
			    }
			    if (newScore > fbGlobalInfo.points)
			    {
				    unsubmitted = true;
				    fbGlobalInfo.points = newScore;
				    MELeaderInfo.SaveToPrefs(MELeaderboardController.Type.Facebook, DataModel.DataSpace.MapId.NoMap, fbGlobalInfo);
			    }
		    }
		    if (unsubmitted == true)
		    {
			    var gameData = DataOwnerSample.DataModel;
			    var id = SocialLeaderboards.GetID("RS_bestscores", "LEADERBOARD_ID_BEST_SCORES");
			    SocialLeaderboards.ReportScore(id, newScore);
			    id = SocialLeaderboards.GetID("RS_mostexperienced", "LEADERBOARD_ID_MOST_EXPERIENCED");
			    SocialLeaderboards.ReportScore(id, gameData.RaceManager.RaceCounter);
			
			    MELeaderInfo data = MELeaderInfo.FromGameDatas(DataOwnerSample.DataModel.gamedatas);
			    data.points = newScore;
			    ServerActions.ServerActions.PostLeadeboardItem(data, mapId);
			    
			    // Cache keys join the type and map as integers, so type 2 and map 5 give "2.5";
			    // Country keys also get the upper-cased country code appended.
			    var n = ((int)type) + "." + ((int)mapId);
			    var nc = n;
			    if (type == MELeaderboardController.Type.Country)
			    {
				    nc += "." + AdMobPluginDemoScript.CountryCode.ToUpper();
			    }
				// The plain key is raised only when its cached points are lower, while the country
				// key is overwritten whenever it is present.
				if (ServerActions.ServerActions.cachedLeaderboards.ContainsKey(n) == true && ServerActions.ServerActions.cachedLeaderboards[n].me.points < newScore)
				{
					ServerActions.ServerActions.cachedLeaderboards[n].me.points = newScore;
				}
				if (ServerActions.ServerActions.cachedLeaderboards.ContainsKey(nc) == true)
				{
					ServerActions.ServerActions.cachedLeaderboards[nc].me.points = newScore;
				}
		    }
	    }
    }
}
