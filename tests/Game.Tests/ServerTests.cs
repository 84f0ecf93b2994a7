using System;
using System.Diagnostics;
using System.Threading;
using DataModel.DataSpace;
using ServerActions;
using UnityEngine;
using Xunit;

// This test talks to the game server stand-in (stubs/Server) at Config.url; .ci/run starts it.
public class ServerTests
{
	[Fact]
	public void SaveComesBackAsRestoreOfferAndScoreInLeaderboard()
	{
		EngineHost.Reset();
		PlayerPrefs.DeleteAll();
		// ServerActions is static: a server save loaded by another start in this process is dropped,
		// before and after. A device of its own keeps the test apart from what the server holds.
		ServerActions.ServerActions.dataAvailableReset();
		string device = Guid.NewGuid().ToString("N");
		Environment.SetEnvironmentVariable("UNITY_DEVICE_ID", device);
		try
		{
			RoundTrip(device);
		}
		finally
		{
			Environment.SetEnvironmentVariable("UNITY_DEVICE_ID", null);
			ServerActions.ServerActions.dataAvailableReset();
		}
	}

	static void RoundTrip(string device)
	{

		// First start: a new user logs in, earns cash (sent as a save) and posts a score.
		StartGame();
		RunUntil(() => ServerActions.ServerActions.isOnline());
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

		// Second start on the same device with a fresh profile: the server's save is offered back.
		EngineHost.Reset();
		PlayerPrefs.DeleteAll();
		StartGame();
		RunUntil(() => DataOwnerSample.Instance.isDataAvailable);
		Assert.Equal(cash, (int)DataOwnerSample.Instance.gd.Cash);
	}

	static void StartGame()
	{
		new GameObject("DataOwner").AddComponent<DataOwnerSample>().showAfterInit = new GameObject[0];
	}

	// Runs frames while the server answers, for up to 10 seconds.
	static void RunUntil(Func<bool> done)
	{
		Stopwatch watch = Stopwatch.StartNew();
		while (!done() && watch.Elapsed.TotalSeconds < 10)
		{
			EngineHost.Frame(0.02f);
			Thread.Sleep(5);
		}
		Assert.True(done());
	}
}
