using System;
using System.Diagnostics;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using DataModel.DataSpace;
using ServerActions;
using UnityEngine;
using Xunit;

// The leaderboard panel, fed by the game server stand-in (stubs/Server) at Config.url; .ci/run
// starts it. Then the rate-us popup.
public class LeaderboardTests : IDisposable
{
	static readonly string lbUrl = Config.lbUrl;

	// ServerActions is static: boards cached and saves loaded by a start are dropped after it.
	public void Dispose()
	{
		Environment.SetEnvironmentVariable("UNITY_DEVICE_ID", null);
		ServerActions.ServerActions.cachedLeaderboards.Clear();
		ServerActions.ServerActions.dataAvailableReset();
		Config.lbUrl = lbUrl;
	}

	[Fact]
	public void LoadShowsServerRowsBotsAndOwnEntryBestFirst()
	{
		EngineHost.Reset();
		PlayerPrefs.DeleteAll();
		string device = StartGame();
		// A free ride result is kept and posted as the race end posts it.
		MEMissions.type = MEMissions.Type.FreeRide;
		UsersScores.Set(MELeaderboardController.Type.Global, MapId.Map2, 4321);

		MELeaderboardController panel = MakePanel();
		panel.Load(30, MELeaderboardController.Type.Global, MapId.Map2, "EN", -1, Bots());
		RunUntil(() => panel.grid.elements.Count > 0);

		MELeaderInfo[] rows = panel.leadersInfo;
		MELeaderInfo me = rows.Single(row => row.isMe);
		Assert.Equal(device, me.uniqueId);
		Assert.Equal(4321, me.points);
		Assert.Equal(new[] { 5000, 10 }, rows.Where(row => row.uniqueId == string.Empty).Select(row => row.points));
		Assert.Equal(rows.Select(row => row.points).OrderByDescending(points => points), rows.Select(row => row.points));
		Assert.Equal(Enumerable.Range(1, rows.Length), rows.Select(row => row.number));
		Assert.Same(panel, MELeaderboardController.GetCurrent());
		Assert.False(panel.noConnectionGO.activeSelf);

		// One row each in the grid, the player's highlighted with its place and points.
		Assert.Equal(rows.Length, panel.grid.elements.Count);
		MELeaderInfoUIItem myRow = panel.grid.elements[Array.IndexOf(rows, me)].GetComponent<MELeaderInfoUIItem>();
		Assert.True(myRow.highlightBackground.activeSelf);
		Assert.Equal(me.number.ToString(), myRow.placeLabel.text);
		Assert.Equal("4 321", myRow.pointsLabel.text);
	}

	[Fact]
	public void WithoutServerAnswerBotsAndOwnEntryAreShown()
	{
		EngineHost.Reset();
		PlayerPrefs.DeleteAll();
		StartGame();
		// The leaderboard address points at a port nothing listens on.
		var listener = new TcpListener(IPAddress.Loopback, 0);
		listener.Start();
		Config.lbUrl = "http://127.0.0.1:" + ((IPEndPoint)listener.LocalEndpoint).Port + "/leaderboards";
		listener.Stop();

		MELeaderboardController panel = MakePanel();
		panel.Load(30, MELeaderboardController.Type.Global, MapId.Map3, "EN", -1, Bots());
		RunUntil(() => panel.grid.elements.Count > 0);

		Assert.True(panel.noConnectionGO.activeSelf);
		Assert.Equal(new[] { 5000, 10, 0 }, panel.leadersInfo.Select(row => row.points));
		Assert.True(panel.leadersInfo[2].isMe);
	}

	[Fact]
	public void RateUsOpensMarketForHighStarsAndMailForLow()
	{
		EngineHost.Reset();
		PlayerPrefs.DeleteAll();
		// The popup shows in the menu, with the data model up (statistics label the player's level).
		new GameObject("DataOwner").AddComponent<DataOwnerSample>().showAfterInit = new GameObject[0];
		var popup = new GameObject("RateUs").AddComponent<RateUsPopup>();
		popup.rateButton = Child(popup, "Rate");
		var stars = new GameObject("Stars").AddComponent<RateUsStars>();
		stars.popup = popup;
		stars.buttons = new RateUsButton[0];
		EngineHost.Frame(0.02f);

		stars.SetValue(5);
		popup.rateButton.SendMessage("OnClick");
		Assert.StartsWith("market://", EngineHost.OpenedUrls.Last());
		Assert.False(popup.gameObject.activeSelf);

		popup.gameObject.SetActive(true);
		stars.SetValue(3);
		popup.rateButton.SendMessage("OnClick");
		Assert.StartsWith("mailto:", EngineHost.OpenedUrls.Last());
	}

	// Starts the game on a device of its own (kept apart from the players the server holds) and
	// waits until it is online.
	static string StartGame()
	{
		ServerActions.ServerActions.cachedLeaderboards.Clear();
		ServerActions.ServerActions.dataAvailableReset();
		string device = Guid.NewGuid().ToString("N");
		Environment.SetEnvironmentVariable("UNITY_DEVICE_ID", device);
		new GameObject("DataOwner").AddComponent<DataOwnerSample>().showAfterInit = new GameObject[0];
		RunUntil(() => ServerActions.ServerActions.isOnline());
		return device;
	}

	static MELeaderInfoBotsList.BotList Bots()
	{
		return new MELeaderInfoBotsList.BotList { list = new[] {
			new MELeaderInfo.Bot("botFast", 5000, 0, CarId.None, default(ColorId), default(VinylId)),
			new MELeaderInfo.Bot("botSlow", 10, 1, CarId.None, default(ColorId), default(VinylId)) } };
	}

	// The panel as the scene holds it: a grid, a row prefab with its labels, the no-connection sign.
	static MELeaderboardController MakePanel()
	{
		var row = new GameObject("Row").AddComponent<MELeaderInfoUIItem>();
		row.placeLabel = Child(row, "Place").AddComponent<UILabel>();
		row.nameLabel = Child(row, "Name").AddComponent<UILabel>();
		row.pointsLabel = Child(row, "Points").AddComponent<UILabel>();
		row.highlightBackground = Child(row, "Highlight");
		var panel = new GameObject("Leaderboard").AddComponent<MELeaderboardController>();
		panel.grid = Child(panel, "Grid").AddComponent<Grid>();
		panel.noConnectionGO = Child(panel, "NoConnection");
		panel.itemPrefab = row;
		return panel;
	}

	static GameObject Child(Component parent, string name)
	{
		var go = new GameObject(name);
		go.transform.parent = parent.transform;
		return go;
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
