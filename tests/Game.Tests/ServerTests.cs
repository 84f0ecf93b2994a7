using System;
using DataModel.DataSpace;
using ServerActions;
using UnityEngine;
using Xunit;
using static Game;

// This test talks to the game server stand-in (stubs/Server) at Config.url, which the tests'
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
}
