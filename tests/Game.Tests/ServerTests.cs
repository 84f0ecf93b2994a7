using System;
using System.IO;
using System.Linq;
using DataModel.DataSpace;
using ServerActions;
using UnityEngine;
using Xunit;
using static Game;

// These tests talk to the game server stand-in (stubs/Server) at Config.url, which the tests'
// setup starts.
public class ServerTests : IDisposable
{
	// ServerActions is static: a server save loaded by a start is dropped after it.
	public void Dispose()
	{
		Environment.SetEnvironmentVariable("UNITY_DEVICE_ID", null);
		ServerActions.ServerActions.dataAvailableReset();
	}

	[Fact]
	public void SaveComesBackAsRestoreOfferAndScoreInLeaderboard()
	{
		EngineHost.Reset();
		PlayerPrefs.DeleteAll();
		// First start, on a device of its own (kept apart from what the server holds): a new user logs
		// in, earns cash (sent as a save) and posts a score.
		string device = TestSetup.NewDevice();
		StartGame(ServerActions.ServerActions.isOnline);
		int cash = DataOwnerSample.DataModel.gamedatas.Cash + 1234;
		DataOwnerSample.DataModel.Account.AddCash(1234);
		MELeaderInfo score = MELeaderInfo.FromGameDatas(DataOwnerSample.DataModel.gamedatas);
		score.points = 98765;
		ServerActions.ServerActions.PostLeadeboardItem(score, MapId.Map1);
		// The save goes out when the frame's block closes; the board is asked after it.
		EngineHost.Frame(0.02f);
		CachedLeaderboardItem board = null;
		ServerActions.ServerActions.LoadLeaderboard(10, string.Empty, MELeaderboardController.Type.Global, MapId.Map1,
			result => board = (CachedLeaderboardItem)result.GetData(), null, 0, 0, true);
		RunUntil(() => board != null);
		Assert.Equal(device, board.me.uniqueId);
		Assert.Equal(98765, board.me.points);

		// Second start on the same device with a fresh profile: the server's save is offered back. As in
		// a new process, the first start's queued requests are gone (their replies would mark the prompt
		// answered).
		EngineHost.Reset();
		TestSetup.DropQueuedRequests();
		PlayerPrefs.DeleteAll();
		StartGame(() => DataOwnerSample.Instance.isDataAvailable);
		Assert.Equal(cash, (int)DataOwnerSample.Instance.gd.Cash);
	}

	// A start as in a new process: the login goes to the game's first address, whose "URL" reply
	// names the address the game logs in again at and fetches Versions.json, Offers.xml and News.json
	// from (here from the stand-in's files folder); frames run until the news are fetched.
	static DataOwnerSample StartWithFiles(int version, string offers, string news)
	{
		Directory.CreateDirectory(TestSetup.ServerFiles);
		File.WriteAllText(Path.Combine(TestSetup.ServerFiles, "Versions.json"), "{\"android\":{\"default\":{\"version\":" + version + ",\"critical\":true,\"url\":\"http://127.0.0.1/update\"}}}");
		File.WriteAllText(Path.Combine(TestSetup.ServerFiles, "Offers.xml"), offers);
		File.WriteAllText(Path.Combine(TestSetup.ServerFiles, "News.json"), news);
		EngineHost.Reset();
		PlayerPrefs.DeleteAll();
		TestSetup.NewDevice();
		ServerActions.Config.url = Environment.GetEnvironmentVariable("GAME_SERVER_URL");
		StartGame();
		DataOwnerSample.Instance.popupNeedUpdate = MenuJobsTests.Popup("needUpdate");
		RunUntil(() => MENews.LoadFromCache() == news);
		return DataOwnerSample.Instance;
	}

	[Fact]
	public void LoginsUrlReplyBringsTheUpdateTheOffersAndTheNews()
	{
		string offers = "{\"android\":[{\"index\":7,\"car\":\"Dolorean\"},{\"index\":8,\"car\":\"NoSuchCar\"},{\"index\":9}]}";
		string item = "{\"header\":\"New car\",\"text\":\"Drive it\",\"date\":\"01.12\",\"link\":\"\",\"button\":\"\"}";
		try
		{
			DataOwnerSample owner = StartWithFiles(CurrentBundle.versionStrong + 1, offers, "{\"android\":{\"ENGLISH\":[" + item + "," + item + "]}}");
			Assert.True(owner.popupNeedUpdate.go.activeSelf);
			Assert.False(owner.popupNeedUpdate.cancelContainer.activeSelf);
			owner.popupNeedUpdate.ok.SendMessage("OnClick");
			Assert.Contains("http://127.0.0.1/update", EngineHost.OpenedUrls);
			Assert.Equal(new[] { 7, 9 }, owner.offers.Select(o => o.index));
			Assert.Equal(offers, Offers.LoadFromCache());
			Assert.Equal(2, owner.news.Length);

			// The game's own version asks for no update; news in another language only build none.
			owner = StartWithFiles(CurrentBundle.versionStrong, offers, "{\"android\":{\"RUSSIAN\":[" + item + "]}}");
			Assert.False(owner.popupNeedUpdate.go.activeSelf);
			Assert.Empty(owner.news);
		}
		finally
		{
			Directory.Delete(TestSetup.ServerFiles, true);
		}
	}
}
