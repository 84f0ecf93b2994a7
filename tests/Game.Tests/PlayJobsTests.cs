using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using DataModel;
using DataModel.DataSpace;
using UnityEngine;
using Xunit;
using static Game;

// The jobs around the race and the menus as their scenes drive them: boot and scene changes,
// reminders, pause, results, leagues, the weekly tournament, the social and ad buttons that never
// pay here, more games, news, support mail, options and the back key.
// The template profile (src/Resources/Datas): 10 gold, 1000 cash, the Golf, fuel 10 of 10.
public class PlayJobsTests : IDisposable
{
	const float Step = 0.05f;

	// The engine logs an exception thrown in a message or coroutine to stderr and goes on: a job
	// that throws fails its test through this.
	readonly StringWriter log = new StringWriter();
	readonly TextWriter stderr = Console.Error;
	readonly List<string> scenes = EngineHost.SceneNames;

	public PlayJobsTests()
	{
		Console.SetError(log);
		TestSetup.NewDevice();
		EngineHost.Reset();
		PlayerPrefs.DeleteAll();
		EngineHost.SceneNames = new List<string> { "intro", "startScreen", "Loading", "RaceMapMenu", "FinishGameMenu", "road", "garage" };
		WindowsStack.disableBackButton = false;
		MEMissions.type = MEMissions.Type.FreeRide;
		StartRaceTrackOnClick.raceToStartMapId = MapId.Map1;
	}

	public void Dispose()
	{
		EngineHost.Reset();
		EngineHost.SceneNames = scenes;
		Environment.SetEnvironmentVariable("UNITY_DEVICE_ID", null);
		Console.SetError(stderr);
		string text = log.ToString();
		int exception = text.IndexOf("Exception: ");
		Assert.True(exception < 0, exception < 0 ? "" : text.Substring(exception, Math.Min(1500, text.Length - exception)));
	}

	// The jobs here run in frames of Step.
	static void Frames(float seconds, Func<bool> until = null)
	{
		Game.Frames(seconds, until, Step);
	}

	// An object whose fields are set before its OnEnable runs, as a scene's inspector sets them.
	static T Inactive<T>(string name, Component parent = null) where T : Component
	{
		var go = new GameObject(name);
		go.SetActive(false);
		if (parent != null) go.transform.parent = parent.transform;
		return go.AddComponent<T>();
	}

	// A free ride race on Map1 that ends with points (truck crash, nitro, distance).
	static RaceResult Race(IDataModel model)
	{
		IRace race;
		Assert.Equal(PurchaseResult.Success, model.RaceManager.StartRace(MapId.Map1, RaceMode.Standart, model.Garage.CurrentCar, out race));
		race.RegisterAccident(Opponent.Truck, 3);
		race.RegisterNitroActivation(3f);
		race.Distance = 500f;
		bool completed;
		RaceResult result;
		Assert.True(race.Stop(out completed, out result));
		return result;
	}

	// The intro plays its clips one after another and loads the start screen; a timed
	// loader goes to the Loading scene, whose LoaderVFX loads the menu, fades out and goes away.
	[Fact]
	public void IntroAndLoaderTakeTheGameFromBootToTheMenu()
	{
		CheatToolkit.lockedToDevice = false;
		Application.LoadLevel("intro");
		new GameObject("fps60Starter").AddComponent<fps60Starter>();
		Assert.True(CheatToolkit.lockedToDevice);
		var intro = Inactive<IntroLogic>("intro");
		intro.scenes = new[] { 1f, 2f }.Select(length =>
		{
			var animation = Add<Animation>("clip" + length);
			animation.clip = new AnimationClip { length = length };
			animation.gameObject.SetActive(length == 1f);
			return animation;
		}).ToList();
		intro.SceneToLoad = "startScreen";
		intro.gameObject.SetActive(true);

		Frames(1.5f);
		Assert.Equal(60, Application.targetFrameRate);
		Assert.Equal(SleepTimeout.NeverSleep, Screen.sleepTimeout);
		Assert.False(intro.scenes[0].gameObject.activeSelf);
		Assert.True(intro.scenes[1].gameObject.activeSelf);
		Frames(2f, () => Application.loadedLevelName == "startScreen");
		Assert.Equal("startScreen", Application.loadedLevelName);
		Assert.InRange(Time.time, 3f, 3.2f);

		LoaderVFX.SceneToLoad = "RaceMapMenu";
		LoaderVFX.delay = 0.1f;
		var timed = Inactive<loadLevel>("load");
		timed.levelName = "Loading";
		timed.delay = 0.5f;
		timed.gameObject.SetActive(true);
		Frames(1f, () => Application.loadedLevelName == "Loading");
		Assert.Equal("Loading", Application.loadedLevelName);

		var loader = Inactive<LoaderVFX>("loader");
		loader.alpha = loader.gameObject.AddComponent<UIAlphaPanels>();
		loader.fillProgress = Add<UISprite>("fill", loader);
		loader.scenes = new[] { new LoaderVFX.SceneInfo { scene = "RaceMapMenu", delayBeforeShow = 0.5f, fadeOutTime = 0.5f } };
		loader.gameObject.SetActive(true);
		Frames(0.9f);
		Assert.Equal("Loading", Application.loadedLevelName);
		Frames(0.5f, () => Application.loadedLevelName == "RaceMapMenu");
		Assert.Equal("RaceMapMenu", Application.loadedLevelName);
		Assert.True(loader);
		Frames(1.5f);
		Assert.False(loader);
		Assert.Equal(0f, loader.alpha.alpha, 3);
		Assert.Equal(1f, loader.fillProgress.fillAmount, 3);
	}

	// Leaving the game with fuel spent schedules the "fuel restored" reminder for when the
	// can is full again and the "come back" one in 3 days; coming back cancels them.
	[Fact]
	public void LeavingTheGameWithFuelSpentSchedulesTheReminders()
	{
		IDataModel model = BootGame();
		new GameObject("push").AddComponent<LocalPushNotifications>();
		Race(model);
		long respawn = (long)model.FuelCan.RespawnAll.TotalSeconds;
		Assert.True(respawn > 0);

		EngineHost.SendPause(true);
		Assert.Equal(2, ELANManager.pending.Count);
		Assert.InRange(ELANManager.pending[0], respawn - 1, respawn);
		Assert.Equal(259200L, ELANManager.pending[1]);
		EngineHost.SendPause(false);
		Assert.Empty(ELANManager.pending);
	}

	// The results screen after a race shows its points, pays points / 10 cash on top of the
	// race's own cash and adds the race into the map's saved totals, once however often it is
	// shown; the map screen's view shows the totals and pays nothing; a map with no race saved
	// hides that view.
	[Fact]
	public void ResultsScreenPaysTheRaceBonusAndKeepsTheMapTotals()
	{
		IDataModel model = BootGame();
		RaceResult result = Race(model);
		int cash = model.Account.Cash;
		int points = result.TotalRaitingPoints;
		int bonus = Mathf.RoundToInt(points / 10f);
		Assert.True(bonus > 0);

		RaceResultView results = ResultView(false);
		Frames(1.5f);
		Assert.Equal(cash + bonus, (int)model.Account.Cash);
		Assert.Equal(bonus.ToString("### ### ### ##0"), results.totalCashLabel.valueLabel.text);
		Assert.Equal(points.ToString("### ### ### ##0"), results.pointsLabel.valueLabel.text);
		results.gameObject.SetActive(false);
		results.gameObject.SetActive(true);
		Assert.Equal(cash + bonus, (int)model.Account.Cash);
		Assert.Equal(points, MERaceResult.LoadFromPrefs(MapId.Map1).totalPoints);

		Race(model);
		ResultView(false);
		MERaceResult totals = MERaceResult.LoadFromPrefs(MapId.Map1);
		Assert.Equal(2 * bonus, totals.totalCash);
		Assert.Equal(2 * points, totals.totalPoints);

		cash = model.Account.Cash;
		RaceResultView mapView = ResultView(true);
		Frames(1.5f);
		Assert.Equal(cash, (int)model.Account.Cash);
		Assert.True(mapView.gameObject.activeSelf);
		Assert.Equal((2 * points).ToString("### ### ### ##0"), mapView.pointsLabel.valueLabel.text);
		StartRaceTrackOnClick.raceToStartMapId = MapId.Map2;
		Assert.False(ResultView(true).gameObject.activeSelf);
	}

	static RaceResultView ResultView(bool currentMap)
	{
		var view = Inactive<RaceResultView>("results");
		view.getCurrentMapResults = currentMap;
		view.dragPanel = DragPanel("drag");
		Func<string, RaceResultItem> item = name =>
		{
			var it = Add<RaceResultItem>(name, view);
			it.valueLabel = Add<UILabel>("value", it);
			return it;
		};
		view.pointsLabel = item("points");
		view.time = item("time");
		view.nitroTime = item("nitro");
		view.railTime = item("rails");
		view.offroadTime = item("offroad");
		view.crashAccidents = item("crashes");
		view.mirrorsAccidents = item("mirrors");
		view.nearmissAccidents = item("nearmiss");
		view.springboards = item("springboards");
		view.reverseTime = item("reverse");
		view.totalCashLabel = item("cash");
		view.gameObject.SetActive(true);
		return view;
	}

	static MELeaderInfo.Bot Bot(int points)
	{
		return new MELeaderInfo.Bot("bot", points, 0, CarId.Golf, ColorId.Black, VinylId.None);
	}

	// A free ride score above the league's best bot raises the map's league, pays its
	// prize and clears the score for the next league.
	[Fact]
	public void BeatingTheBestBotRaisesTheLeagueOnceAndPaysItsPrize()
	{
		IDataModel model = BootGame();
		var list = ScriptableObject.CreateInstance<MELeaderInfoBotsList>();
		list.mapId = MapId.Map1;
		list.botLists = new[]
		{
			new MELeaderInfoBotsList.BotList { firstPlacePrizeCash = 500, list = new[] { Bot(10), Bot(50) } },
			new MELeaderInfoBotsList.BotList { firstPlacePrizeCash = 900, list = new[] { Bot(60) } },
		};
		var check = Add<MELeaderInfoBotsCompleteCheck>("botsCheck");
		check.bots = ScriptableObject.CreateInstance<MELeaderInfoBots>();
		check.bots.items = new[] { list };

		Race(model);
		Assert.True(MELeaderInfo.GetMy(MELeaderboardController.Type.Global, MapId.Map1).points > 50);
		int cash = model.Account.Cash;
		check.Check();
		Assert.Equal(1, list.GetLeagueIndex());
		Assert.Equal(cash + 500, (int)model.Account.Cash);
		Assert.Equal(0, MELeaderInfo.GetMy(MELeaderboardController.Type.Global, MapId.Map1).points);
		Assert.Same(list.botLists[1], check.bots.GetList(MapId.Map1));

		// The last league pays and keeps the score; past it there is nothing more to win.
		Race(model);
		cash = model.Account.Cash;
		check.Check();
		Assert.Equal(2, list.GetLeagueIndex());
		Assert.Equal(cash + 900, (int)model.Account.Cash);
		Assert.True(MELeaderInfo.GetMy(MELeaderboardController.Type.Global, MapId.Map1).points > 60);
		Assert.Null(check.bots.GetList(MapId.Map1));
		check.Check();
		Assert.Equal(2, list.GetLeagueIndex());
		Assert.Equal(cash + 900, (int)model.Account.Cash);
	}

	// The weekly tournament listens to the week boards from the first scene load; a week
	// ends only on a friends' board, which needs a Facebook login, so no prize is ever queued.
	[Fact]
	public void WithoutAFacebookLoginNoWeekEndsAndNoPrizeIsQueued()
	{
		IDataModel model = BootGame();
		new GameObject("weekTournament").AddComponent<WeekTournament>();
		WeekTournament.prizes.Clear();
		Application.LoadLevel("RaceMapMenu");

		Race(model);
		Assert.Equal(0, model.RaceManager.StandartRaceLeaderBoard.PrizeFund(MapId.Map1));
		Frames(1f);
		Assert.Empty(WeekTournament.prizes);
	}

	// The login button and the map menu's start of Facebook never log anyone in (the
	// connectivity probe fails here), so the first-login award of 5000 cash is never paid.
	[Fact]
	public void FacebookLoginLogsNobodyInAndPaysNoAward()
	{
		IDataModel model = BootGame();
		var facebook = new GameObject("facebook").AddComponent<FacebookController>();
		var button = Add<FacebookLogin>("login");
		Frames(0.1f);
		int cash = model.Account.Cash;

		button.SendMessage("OnClick");
		Application.LoadLevel("RaceMapMenu");
		Frames(5f);
		Assert.False(facebook.IsLoginFinished);
		Assert.False(model.isFacebookAwardCompleted);
		Assert.Equal(cash, (int)model.Account.Cash);
	}

	// On a new server day the share button offers its gold, but sharing needs a Facebook
	// login, which never comes: no gold and no share date kept.
	[Fact]
	public void ShareOffersItsGoldButWithoutALoginPaysNothing()
	{
		IDataModel model = BootGame();
		new GameObject("facebook").AddComponent<FacebookController>();
		string date = ServerActions.ServerActions.date;
		ServerActions.ServerActions.date = "2026-12-13";
		try
		{
			var share = Inactive<FBShare>("share");
			share.root = share.gameObject;
			share.shareGoldContainer = Add<UISprite>("gold", share).gameObject;
			share.gameObject.SetActive(true);
			Assert.True(share.shareGoldContainer.activeSelf);
			int gold = model.Account.Gold;

			share.OnClick();
			Frames(3f);
			Assert.Equal(gold, (int)model.Account.Gold);
			Assert.Equal(string.Empty, CheatToolkit.GetString("MESystem.dateShared", string.Empty));
			Assert.True(share.gameObject.activeSelf);
		}
		finally
		{
			ServerActions.ServerActions.date = date;
		}
	}

	// No network ever has a video: the fuel and double-cash video buttons hide, their taps
	// show nothing and neither fuel nor cash is given.
	[Fact]
	public void VideoButtonsHideAndNeverReward()
	{
		IDataModel model = BootGame();
		Race(model);
		int fuel = model.FuelCan.Fuel;
		int cash = model.Account.Cash;

		var fuelVideo = Add<ApplifierImpactFuel>("fuelVideo");
		Assert.False(fuelVideo.gameObject.activeSelf);
		fuelVideo.OnClick();
		var cashVideo = Inactive<ApplifierImpactCash>("cashVideo");
		cashVideo.cashValue = 50;
		cashVideo.gameObject.SetActive(true);
		cashVideo.OnClick();
		Frames(1f);
		Assert.False(cashVideo.gameObject.activeSelf);
		Assert.Equal(fuel, (int)model.FuelCan.Fuel);
		Assert.Equal(cash, (int)model.Account.Cash);
	}

	// On the start screen the more-games file is fetched only from its host, which cannot be
	// reached: nothing is kept, and the more-games window shows its "no games" label.
	[Fact]
	public void MoreGamesWithoutNetworkShowsNoGames()
	{
		string file = Application.persistentDataPath + "//moregames.bin";
		File.Delete(file);
		Application.LoadLevel("startScreen");
		new GameObject("moreGames").AddComponent<DownloadMoreGamesFile>();
		Frames(1f);
		Assert.False(PlayerPrefs.HasKey("MoreGamesVersion"));
		Assert.False(File.Exists(file));

		var window = Inactive<MoreGamesLoader>("moreGamesWindow");
		window.grid = Add<UIGrid>("grid", window);
		window.draggablePanel = window.gameObject.AddComponent<UIDraggablePanel>();
		window.noLabel = Add<UILabel>("noGames", window).gameObject;
		window.noLabel.SetActive(false);
		window.gameObject.SetActive(true);
		window.ShowWindow();
		Assert.True(window.noLabel.activeSelf);
		Assert.Equal(0, window.grid.transform.childCount);
	}

	// A damaged more-games file is dropped when read, and no games are shown.
	[Fact]
	public void DamagedMoreGamesFileIsDropped()
	{
		string file = Application.persistentDataPath + "//moregames.bin";
		Directory.CreateDirectory(Application.persistentDataPath);
		File.WriteAllBytes(file, new byte[] { 0, 0, 0, 1, 0, 0, 0, 10, 0, 0, 0, 3, 65 });

		Assert.Empty(MoreGamesLoader.GetOffers());
		Assert.False(File.Exists(file));
	}

	// The news kept from the last News.json are read at start and the news panel builds one
	// row each, in order, the one with a link showing its button.
	[Fact]
	public void CachedNewsAreShownInTheNewsPanel()
	{
		CheatToolkit.SetString("MENews.cache", "{\"android\":{\"ENGLISH\":[" +
			"{\"header\":\"New car\",\"text\":\"Drive it\",\"date\":\"01.12\",\"link\":\"\",\"button\":\"\"}," +
			"{\"header\":\"New map\",\"text\":\"Race it\",\"date\":\"02.12\",\"link\":\"http://127.0.0.1/map\",\"button\":\"Go\"}]}}");
		BootGame();

		var prefabs = new GameObject("prefabs");
		prefabs.SetActive(false);
		var row = Add<MENewsUIItem>("row", prefabs.transform);
		row.anchor = row.gameObject.AddComponent<UIAnchor>();
		row.widget = row.gameObject.AddComponent<UISprite>();
		row.header = Add<UILabel>("header", row);
		row.text = Add<UILabel>("text", row);
		row.date = Add<UILabel>("date", row);
		row.buttonContainer = Add<UISprite>("button", row).gameObject;
		row.buttonCaption = Add<UILabel>("caption", row);
		row.dragContent = row.gameObject.AddComponent<UIDragPanelContents>();
		var news = Inactive<MENews>("news");
		news.rootContainer = Add<UIPanel>("root", news).gameObject;
		news.dragPanel = DragPanel("drag");
		news.container = news.dragPanel.transform;
		news.source = row;
		news.gameObject.SetActive(true);
		Frames(0.5f);

		Assert.True(news.rootContainer.activeSelf);
		MENewsUIItem[] rows = news.container.GetComponentsInChildren<MENewsUIItem>();
		Assert.Equal(new[] { "New car", "New map" }, rows.Select(r => r.header.text));
		Assert.False(rows[0].buttonContainer.activeSelf);
		Assert.True(rows[1].buttonContainer.activeSelf);
		Assert.Equal("Go", rows[1].buttonCaption.text);

		// An empty download keeps the news cached before.
		ServerActions.ServerActions.NewsCheck(" ");
		Assert.Equal(2, DataOwnerSample.Instance.news.Length);
		Assert.StartsWith("{\"android\"", MENews.LoadFromCache());
	}

	// The support button opens a mail to the developers with the device id and version.
	[Fact]
	public void SupportMailOpensAMailtoWithTheDeviceId()
	{
		BootGame();
		Add<SendMail>("mail").SendMessage("OnClick");

		string url = EngineHost.OpenedUrls.Single();
		Assert.StartsWith("mailto:support@studio.example?subject=", url);
		Assert.Contains(DataOwnerSample.GetDeviceId(), url);
		Assert.Contains(WWW.EscapeURL(CurrentBundle.version), url);
		Assert.DoesNotContain("+", url);
	}

	// Music and effects switched off in the options stay off at the next start, and the
	// chosen control type is kept and shown again.
	[Fact]
	public void OptionsAreKeptForTheNextStart()
	{
		var music = Inactive<MusicSwitcher>("music");
		music.swithcer = music.gameObject.AddComponent<UISwitcher>();
		music.gameObject.SetActive(true);
		var fx = Inactive<FXSwitcher>("fx");
		fx.swithcer = fx.gameObject.AddComponent<UISwitcher>();
		fx.gameObject.SetActive(true);
		Assert.True(music.swithcer.State);
		music.SendMessage("OnClick");
		fx.SendMessage("OnClick");
		Assert.False(SoundManager.GetInstance().enableMusic);

		var controls = Controls();
		controls.items[2].OnSelect();
		Assert.True(controls.items[2].activeItems[0].activeSelf);
		Assert.False(controls.items[0].activeItems[0].activeSelf);

		EngineHost.Reset();
		new GameObject("sound").AddComponent<SoundManagerStartParams>();
		EngineHost.Frame(Step);
		Assert.False(SoundManager.GetInstance().enableMusic);
		Assert.False(SoundManager.GetInstance().enableSFX);
		controls = Controls();
		Assert.True(controls.items[2].activeItems[0].activeSelf);
		Assert.False(controls.items[0].activeItems[0].activeSelf);
	}

	static MEControlSwitcher Controls()
	{
		var switcher = Inactive<MEControlSwitcher>("controls");
		switcher.playerPrefsKey = "SettingsTypeControl";
		switcher.items = new[] { "wheel", "joypad", "gsensor" }.Select(name =>
		{
			var item = Add<MEControlSwitcherItem>(name, switcher);
			item.switcher = switcher;
			item.aa = Add<UILabel>("label", item);
			item.activeItems = new[] { new GameObject("on") };
			item.inactiveItems = new[] { new GameObject("off") };
			return item;
		}).ToArray();
		switcher.gameObject.SetActive(true);
		return switcher;
	}

	// In the map menu the back key closes the top window and shows the one below, then
	// opens the quit popup, whose button quits; in the garage it does nothing; on the finish
	// screen it goes back to the menu.
	[Fact]
	public void BackKeyClosesWindowsThenAsksToQuit()
	{
		BootGame();
		var windows = new GameObject("windows");
		UnityEngine.Object.DontDestroyOnLoad(windows);
		windows.AddComponent<WindowsStack>();
		Application.LoadLevel("RaceMapMenu");
		var quit = new GameObject("QuitPopup");
		quit.AddComponent<ApplicationQuit>();
		quit.SetActive(false);
		var connect = Inactive<ConnectToWindowsStack>("connect");
		connect.connectGameObject = quit;
		connect.gameObject.SetActive(true);
		var maps = new GameObject("maps");
		var options = new GameObject("options");
		WindowsStack.PushWindow(maps);
		WindowsStack.PushWindow(options);
		Assert.False(maps.activeSelf);

		EngineHost.KeysUp.Add(KeyCode.Escape);
		EngineHost.Frame(Step);
		Assert.True(maps.activeSelf);
		Assert.Same(maps, WindowsStack.GetActiveWindow());
		WindowsStack.PopWindow();
		EngineHost.KeysUp.Add(KeyCode.Escape);
		EngineHost.Frame(Step);
		Assert.True(quit.activeSelf);
		quit.SendMessage("OnClick");
		Assert.True(EngineHost.QuitRequested);

		Application.LoadLevel("garage");
		EngineHost.KeysUp.Add(KeyCode.Escape);
		EngineHost.Frame(Step);
		Assert.Equal("garage", Application.loadedLevelName);

		Application.LoadLevel("FinishGameMenu");
		EngineHost.KeysUp.Add(KeyCode.Escape);
		EngineHost.Frame(Step);
		Assert.Equal("RaceMapMenu", Application.loadedLevelName);
	}

	// In a race the back key presses the pause button: the pause menu stops time and the
	// race; continue counts 3-2-1 in real time with time still stopped, then the race goes on;
	// abort from the pause menu stops the race and loads the menu through the Loading scene.
	[Fact]
	public void PauseContinueAfterTheCountdownAndAbortStopsTheRace()
	{
		IDataModel model = BootGame();
		IRace race;
		Assert.Equal(PurchaseResult.Success, model.RaceManager.StartRace(MapId.Map1, RaceMode.Standart, model.Garage.CurrentCar, out race));
		Application.LoadLevel("road");
		RaceGameplayTests.BuildRoadScene();
		new GameObject("windows").AddComponent<WindowsStack>();
		var counter = Inactive<UnpauseGameCounterLabel>("counter");
		counter.label = counter.gameObject.AddComponent<GUIText>();
		var menu = Inactive<PauseMenuController>("pauseMenu");
		menu.countdownController = counter.gameObject;
		var pause = Inactive<MEPauseButton>("Pause Button");
		pause.popup = menu.gameObject;
		pause.gameObject.SetActive(true);
		var resume = Add<UnpauseGameCounter>("continue", menu);
		resume.pauseMenu = menu.gameObject;
		resume.counter = counter.gameObject;
		var abort = Add<AbortRaceButton>("abort", menu);
		abort.levelName = "RaceMapMenu";
		Frames(0.2f);

		// No pause while the continue offer is up.
		DataOwnerSample.Instance.continueRacePopup.shown = true;
		pause.SendMessage("OnClick");
		Assert.False(menu.gameObject.activeSelf);
		DataOwnerSample.Instance.continueRacePopup.shown = false;

		EngineHost.KeysUp.Add(KeyCode.Escape);
		EngineHost.Frame(Step);
		Assert.True(menu.gameObject.activeSelf);
		Assert.Equal(0f, Time.timeScale);
		Assert.True(race.Paused);
		Assert.True(PlayerCarManager.GetInstance().gameIsPaused);

		resume.OnClick();
		Assert.False(menu.gameObject.activeSelf);
		Assert.False(race.Paused);
		Frames(1f);
		Assert.Equal(0f, Time.timeScale);
		Assert.Equal("2", counter.label.text);
		Frames(1f);
		Assert.Equal(1f, Time.timeScale);
		Assert.False(counter.gameObject.activeSelf);
		Assert.False(PlayerCarManager.GetInstance().gameIsPaused);
		Assert.True(CarController.collisionDetection);

		pause.SendMessage("OnClick");
		Assert.Equal(0f, Time.timeScale);
		abort.SendMessage("OnClick");
		Assert.Null(model.RaceManager.CurrentRace);
		Assert.Equal(RaceStatus.Finished, race.Status);
		Assert.Equal(1f, Time.timeScale);
		Assert.Equal("RaceMapMenu", LoaderVFX.SceneToLoad);
		Frames(0.2f);
		Assert.Equal("Loading", Application.loadedLevelName);
	}
}
