using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Reflection;
using DataModel.DataSpace;
using ServerActions;
using UnityEngine;
using Xunit;
using static Game;

// The leaderboard panel, fed by the game server stand-in (stubs/Server) at Config.url, which the
// tests' setup starts. Then the rate-us popup.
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
		// A device of its own keeps the test apart from the players the server holds; the game waits
		// until it is online.
		string device = TestSetup.NewDevice();
		StartGame(ServerActions.ServerActions.isOnline);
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
		TestSetup.NewDevice();
		// The login is answered (or fails) before the board is asked.
		StartGame(LoginAnswered);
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
		StartGame();
		var popup = new GameObject("RateUs").AddComponent<RateUsPopup>();
		popup.rateButton = Child("Rate", popup);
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

	// The weekly board. The Facebook stand-in logs nobody in, so the test plays the host's
	// part: friends' games log in with their Facebook ids and post scores, and the player's request
	// goes out as RefreshStandartRaceTop sends it once logged in (key -1, the map to start). The
	// friends' scores of the week on that map and the week's end reach the model's weekly board.
	[Fact]
	public void WeeklyBoardGetsTheFriendsScoresOfTheWeekAndItsEnd()
	{
		EngineHost.Reset();
		PlayerPrefs.DeleteAll();
		TestSetup.NewDevice();
		DataModel.IDataModel model = StartGame(ServerActions.ServerActions.isOnline);
		FriendPosts("friend1", MapId.Map1, 300);
		FriendPosts("friend2", MapId.Map1, 200);
		FriendPosts("friend2", MapId.Map2, 900);
		FriendPosts("stranger", MapId.Map1, 5000);
		EngineHost.Frame(0.02f);
		StartRaceTrackOnClick.raceToStartMapId = MapId.Map1;
		// A read of the board asks for it; the request is sent as a logged-in player's would be.
		model.RaceManager.StandartRaceLeaderBoard.PrizeFund(MapId.Map1);
		((QueryStack)TestSetup.queryStack.GetValue(null))
			.SendRequest(Config.CmdCreatorJson.GetFriendsScores(30, "me", new[] { "friend1", "friend2" }, MapId.Map1, 0, 0), Config.lbUrl, -1);
		var boards = (Dictionary<MapId, WeeklyLeaderBoard>)model.RaceManager.StandartRaceLeaderBoard.GetType()
			.GetField("_boards", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(model.RaceManager.StandartRaceLeaderBoard);
		RunUntil(() => boards[MapId.Map1].FinishDateTime != 0);
		StartRaceTrackOnClick.raceToStartMapId = MapId.Tutorial;

		WeeklyLeaderBoard board = boards[MapId.Map1];
		Assert.Equal(new[] { "friend1", "friend2" }, board.Results.Select(result => result.FacebookId));
		Assert.Equal(new[] { 300, 200 }, board.Results.Select(result => result.Points));
		DateTime end = new DateTime(1970, 1, 1, 0, 0, 0, DateTimeKind.Utc).AddSeconds(board.FinishDateTime);
		Assert.Equal(DayOfWeek.Monday, end.DayOfWeek);
		Assert.InRange(end - DateTime.UtcNow, TimeSpan.Zero, TimeSpan.FromDays(7));
	}

	// A friend's game on a device of its own, logged in with its Facebook id, posts a score.
	static void FriendPosts(string fb, MapId map, int points)
	{
		Environment.SetEnvironmentVariable("UNITY_DEVICE_ID", fb + Guid.NewGuid().ToString("N"));
		ServerActions.ServerActions.TryToLogin(new Login.LoginType { mode = Config.LoginMode.byFacebookId, uid = DataOwnerSample.GetDeviceId(), fb = fb }, null, null);
		ServerActions.ServerActions.PostLeadeboardItem(new MELeaderInfo { points = points }, map);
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
		row.placeLabel = Child("Place", row).AddComponent<UILabel>();
		row.nameLabel = Child("Name", row).AddComponent<UILabel>();
		row.pointsLabel = Child("Points", row).AddComponent<UILabel>();
		row.highlightBackground = Child("Highlight", row);
		var panel = new GameObject("Leaderboard").AddComponent<MELeaderboardController>();
		panel.grid = Child("Grid", panel).AddComponent<Grid>();
		panel.noConnectionGO = Child("NoConnection", panel);
		panel.itemPrefab = row;
		return panel;
	}
}
