/*
 * Builds a map menu out of Unity game objects and component fields, then drives it with simulated
 * taps and frames to check the campaign, tutorial, continue-after-crash and free-ride flows. Map
 * makes map assets whose missions each have three difficulty levels. BuildMapMenu boots the game,
 * adds the window stack, the mission observer and a missions owner that holds those maps, and
 * builds the type chooser around one card from MapCard and ComplexityWindow. Each test first
 * resets the engine host, player prefs and device, because MEMissions, StartRaceTrackOnClick and
 * the data model keep static state between tests.
 */
using System.Linq;
using System.Reflection;
using DataModel.DataSpace;
using UnityEngine;
using Xunit;
using static Game;
using Task = MEMapInfo.Mission.Complexity.Task;

public class MapsTests
{
	// Prefabs live under an inactive holder, so only their copies run.
	static GameObject prefabs;

	/// <summary>
	/// One difficulty level paying the given cash and 10 experience, with a counted distance task
	/// that needs a count of 1 and an empty second task; Map passes 100, 200 and 300 for easy,
	/// normal and hard.
	/// </summary>
	static MEMapInfo.Mission.Complexity Level(int cash)
	{
		return new MEMapInfo.Mission.Complexity
		{
			titleLocalization = "title",
			award = new MEMapInfo.Mission.Complexity.Award { cash = cash, experience = 10 },
			task = new Task { id = Task.Id.Distance, localization = "task", count = true, neededCount = 1 },
			secondTask = new Task(),
		};
	}

	/// <summary>
	/// Mission ids come from Enumerable.Range(1, missions), so Map(id, 2) yields missions 1 and 2.
	/// neededLevel sets both the campaign and the free-ride threshold. The bots list gets an empty
	/// array rather than null.
	/// </summary>
	static MEMapInfo Map(MapId id, int missions, int neededLevel = 0)
	{
		var map = ScriptableObject.CreateInstance<MEMapInfo>();
		map.mapId = id;
		map.category = MEMapsUITypeChoose.Category.CampaignAndFreeRide;
		map.sceneName = "road";
		map.neededLevelCampaign = map.neededLevelFreeRide = neededLevel;
		map.bots = ScriptableObject.CreateInstance<MELeaderInfoBotsList>();
		map.bots.mapId = id;
		map.bots.botLists = new MELeaderInfoBotsList.BotList[0];
		map.missions = Enumerable.Range(1, missions).Select(i => new MEMapInfo.Mission { id = i, easy = Level(100), normal = Level(200), hard = Level(300) }).ToArray();
		return map;
	}

	/// <summary>
	/// A grid for the menu's lists with maxPerLine set to 3.
	/// </summary>
	static Grid Grid(string name, Component parent)
	{
		var grid = Add<Grid>(name, parent);
		grid.maxPerLine = 3;
		return grid;
	}

	static MEMapComplexityWindow ComplexityWindow()
	{
		var window = new GameObject("complexity").AddComponent<MEMapComplexityWindow>();
		window.tweener = window.gameObject.AddComponent<ME.Tweener>();
		window.alphaPanels = window.gameObject.AddComponent<UIAlphaPanels>();
		// The items are built in the order Easy, Normal, Hard, so items[1] is the Normal start
		// that the first test taps.
		window.items = new[] { MEMapInfo.ComplexityLevel.Easy, MEMapInfo.ComplexityLevel.Normal, MEMapInfo.ComplexityLevel.Hard }.Select(level =>
		{
			var item = Add<MEMapComplexityUIItem>(level.ToString(), window);
			item.complexityLevel = level;
			item.completedContainer = Child("completed", item);
			item.nonCompletedContainer = Child("nonCompleted", item);
			item.taskText = Add<UILabel>("task", item);
			item.cashValue = Add<UILabel>("cash", item);
			item.experienceValue = Add<UILabel>("experience", item);
			item.button = Add<MEMapsUIStartRace>("start", item);
			item.tweener = item.gameObject.AddComponent<ME.Tweener>();
			item.anchor = item.gameObject.AddComponent<UIAnchor>();
			return item;
		}).ToArray();
		// The window starts inactive, so it shows only once a mission item opens it; the first
		// test finds it with FindObjectOfType after that tap.
		window.gameObject.SetActive(false);
		return window;
	}

	// One card per map, as the map menu's prefab holds it: the tutorial list and the mission list.
	static MEMapsSwitchableUIItem MapCard(MEMapComplexityWindow complexityWindow)
	{
		// The mission and tutorial items go under the inactive prefabs holder because the lists
		// below take them as templates (prefab for the tutorial list, source for the mission
		// list).
		var missionItem = Add<MEMissionUIItem>("mission", prefabs.transform);
		missionItem.icon = Add<UISprite>("icon", missionItem);
		missionItem.title = Add<UILabel>("title", missionItem);
		missionItem.connector = Child("connector", missionItem).transform;
		missionItem.dragContent = missionItem.gameObject.AddComponent<UIDragPanelContents>();
		missionItem.complexityWindow = complexityWindow;

		var tutorialItem = Add<METutorialUIItem>("tutorialMission", prefabs.transform);
		tutorialItem.icon = Add<UISprite>("icon", tutorialItem);
		tutorialItem.title = Add<UILabel>("title", tutorialItem);
		tutorialItem.description = Add<UILabel>("description", tutorialItem);
		tutorialItem.dragContent = tutorialItem.gameObject.AddComponent<UIDragPanelContents>();
		tutorialItem.startButton = Add<MEMapsUIStartRace>("start", tutorialItem);

		// The card is a template as well: the chooser receives it as its source, and the tests
		// expect one grid element per map after a Show call.
		var card = Add<MEMapsSwitchableUIItem>("map", prefabs.transform);

		var tutorial = Add<MEMapsTutorialUIItem>("tutorial", card);
		tutorial.mapPicture = Add<UITexture>("picture", tutorial);
		tutorial.mapTitle = Add<UILabel>("title", tutorial);
		tutorial.cashAward = Add<UILabel>("cash", tutorial);
		tutorial.goldAward = Add<UILabel>("gold", tutorial);
		tutorial.awardRoot = Child("award", tutorial);
		tutorial.tweener = tutorial.gameObject.AddComponent<ME.Tweener>();
		tutorial.pictureAnchor = tutorial.gameObject.AddComponent<UIAnchor>();
		tutorial.missionsList = Add<METutorialUIList>("missions", tutorial);
		tutorial.missionsList.prefab = tutorialItem;
		tutorial.missionsList.dragPanel = DragPanel("drag", tutorial.missionsList);
		tutorial.missionsList.grid = Grid("grid", tutorial.missionsList.dragPanel);
		card.tutorialList = tutorial;

		var missions = Add<MEMapsUIItem>("missions", card);
		missions.mapPicture = Add<UITexture>("picture", missions);
		missions.mapTitle = Add<UILabel>("title", missions);
		missions.lockedContainer = Child("locked", missions);
		missions.neededLevel = Add<UILabel>("neededLevel", missions);
		missions.missionsList = Add<MEMissionsUIList>("missions", missions);
		missions.missionsList.source = missionItem;
		missions.missionsList.dragPanel = DragPanel("drag", missions.missionsList);
		missions.missionsList.grid = Grid("grid", missions.missionsList.dragPanel);
		missions.leaguesList = Add<MELeaguesUIList>("leagues", missions);
		missions.leaguesList.grid = Grid("grid", missions.leaguesList);
		card.missionList = missions;
		return card;
	}

	// The map menu scene with the persistent data owner: the missions' maps and the type chooser.
	static MEMapsUITypeChoose BuildMapMenu(params MEMapInfo[] maps)
	{
		// BootGame must return a model before any menu object is made; the tests later read that
		// model through DataOwnerSample.DataModel.
		Assert.NotNull(BootGame());

		// Reassigned on every call, so each test's cards hang under a fresh inactive holder.
		prefabs = new GameObject("prefabs");
		prefabs.SetActive(false);
		new GameObject("windows").AddComponent<WindowsStack>();
		new GameObject("missionObserver").AddComponent<MissionObserver>();
		var missions = new GameObject("missions").AddComponent<MEMissions>();
		missions.mapsInfo = ScriptableObject.CreateInstance<MEMapsInfo>();
		// The maps field is non-public and is set by reflection. The tests rely on the grid
		// listing the cards in this argument order, so elements[1] is the second map passed.
		typeof(MEMapsInfo).GetField("maps", BindingFlags.NonPublic | BindingFlags.Instance).SetValue(missions.mapsInfo, maps);

		var typeChoose = new GameObject("typeChoose").AddComponent<MEMapsUITypeChoose>();
		typeChoose.typesRoot = Child("types", typeChoose);
		typeChoose.mapsRoot = Child("maps", typeChoose);
		typeChoose.dragPanel = DragPanel("drag", typeChoose.mapsRoot.transform);
		typeChoose.grid = Grid("grid", typeChoose.dragPanel);
		typeChoose.source = MapCard(ComplexityWindow());
		return typeChoose;
	}

	// The player opens the campaign, taps the second map, its first mission and the Normal start:
	// the mission and the race selection are set and the race on that map starts.
	[Fact]
	public void PickingAMapAndAMissionStartsItsRace()
	{
		EngineHost.Reset();
		PlayerPrefs.DeleteAll();
		TestSetup.NewDevice();
		var typeChoose = BuildMapMenu(Map(MapId.Map1, 2), Map(MapId.Map2, 2));
		// Preset to Tutorial so that the assert after ShowCampaign shows the selection was moved
		// to the first map.
		StartRaceTrackOnClick.raceToStartMapId = MapId.Tutorial;

		typeChoose.ShowCampaign();
		Assert.Equal(2, typeChoose.grid.elements.Count);
		Assert.Equal(MapId.Map1, StartRaceTrackOnClick.raceToStartMapId);

		// elements[1] is Map2's card; tapping its mission list moves the race selection to Map2
		// and fills in its two mission items.
		var card = typeChoose.grid.elements[1].GetComponent<MEMapsSwitchableUIItem>().missionList;
		card.SendMessage("OnClick");
		Assert.Equal(MapId.Map2, StartRaceTrackOnClick.raceToStartMapId);
		var missionItems = card.GetComponentsInChildren<MEMissionUIItem>();
		Assert.Equal(2, missionItems.Length);

		// Taps mission 1 of Map2, which should open the complexity window.
		missionItems[0].SendMessage("OnClick");
		var window = Object.FindObjectOfType<MEMapComplexityWindow>();
		Assert.NotNull(window);
		window.items[1].button.SendMessage("OnClick");

		Assert.Equal(MapId.Map2, MEMissions.mapInfo.mapId);
		Assert.Equal(1, MEMissions.currentMission.id);
		Assert.Equal(MEMapInfo.ComplexityLevel.Normal, MEMissions.currentComplexityLevel);
		Assert.Equal(MEMissions.Type.Campaign, MEMissions.type);
		// Runs frames with a stop condition on the Loading scene; the asserts after it check that
		// the scene was reached and that the loader points at the map's "road" scene.
		Frames(2f, () => Application.loadedLevelName == "Loading");
		Assert.Equal("Loading", Application.loadedLevelName);
		Assert.Equal("road", LoaderVFX.SceneToLoad);
		Assert.Equal(MapId.Map2, DataOwnerSample.DataModel.RaceManager.CurrentRace.MapId);
	}

	// After a tutorial race the map menu completes the tutorial only once all its missions are
	// done; until then it shows the tutorial map again. Completion pays the award once.
	[Fact]
	public void TheTutorialCompletesWhenAllItsMissionsAreDone()
	{
		EngineHost.Reset();
		PlayerPrefs.DeleteAll();
		TestSetup.NewDevice();
		var tutorial = Map(MapId.Tutorial, 3);
		var typeChoose = BuildMapMenu(tutorial, Map(MapId.Map1, 2));
		var model = DataOwnerSample.DataModel;
		Assert.False(model.isTutorialCompleted);
		// Marks the tutorial as the map of the mission just played, so the force screen judges the
		// tutorial's own missions. At this point only two of its three are completed.
		MEMissions.mapInfo = tutorial;
		tutorial.missions[0].SetCompleted(MapId.Tutorial, MEMapInfo.ComplexityLevel.Easy);
		tutorial.missions[1].SetCompleted(MapId.Tutorial, MEMapInfo.ComplexityLevel.Easy);

		// The flag makes the force screen act when it runs; it is set again at the second run
		// below.
		PlayerPrefs.SetInt("Tutorial.ShowTutorialSelectAtStartup", 1);
		new GameObject("force").AddComponent<METutorialForceScreen>().typeChoose = typeChoose;
		Frames(4.5f);
		Assert.False(model.isTutorialCompleted);
		Assert.Equal(MapId.Tutorial, StartRaceTrackOnClick.raceToStartMapId);
		// Still incomplete: the screen shows the tutorial map again with one item per mission,
		// three in all.
		Assert.Equal(3, typeChoose.GetComponentsInChildren<METutorialUIItem>().Length);

		tutorial.missions[2].SetCompleted(MapId.Tutorial, MEMapInfo.ComplexityLevel.Easy);
		// Cash and gold are taken after the third mission is marked done, so the asserts below
		// measure only the completion award.
		int cash = model.Account.Cash;
		int gold = model.Account.Gold;
		PlayerPrefs.SetInt("Tutorial.ShowTutorialSelectAtStartup", 1);
		new GameObject("force").AddComponent<METutorialForceScreen>().typeChoose = typeChoose;
		Frames(4.5f);
		Assert.True(model.isTutorialCompleted);
		Assert.Equal(cash + METutorialHelper.awardCash, (int)model.Account.Cash);
		Assert.Equal(gold + METutorialHelper.awardGold, (int)model.Account.Gold);

		// A second completion call must leave cash unchanged, which shows the award is paid once.
		METutorialHelper.CompleteTutorial(tutorial);
		Assert.Equal(cash + METutorialHelper.awardCash, (int)model.Account.Cash);
	}

	// A crash with no bonus life left offers the race's continuation for gold (the pause stays shut
	// meanwhile): buying it goes on with the race, shielded. In the tutorial (its pieces mark the
	// window on show) the continue is free and shields the car the same way.
	[Fact]
	public void AfterACrashTheContinueIsBoughtForGoldOrFreeInTheTutorial()
	{
		EngineHost.Reset();
		PlayerPrefs.DeleteAll();
		TestSetup.NewDevice();
		BuildMapMenu(Map(MapId.Map1, 1));
		var model = DataOwnerSample.DataModel;
		// With zero bonus lives the accident below is fatal, which is the case that offers the
		// paid continue.
		Assert.Equal(0, model.Garage.GetCarsLifes());

		var window = new GameObject("continueRacePopup").AddComponent<MEContinueRace>();
		window.continueButtonFree = Child("free", window);
		window.continueButtonGold = Child("gold", window);
		window.cancelButton = Child("cancel", window);
		window.goldPriceLabel = Add<UILabel>("price", window);
		window.noMoneyWindow = Child("noMoney", window);
		DataOwnerSample.Instance.continueRacePopup = new DataOwnerSample.Popup { go = window.gameObject };

		int continued = 0;
		int gold = model.Account.Gold;
		// Each call starts a fresh race on Map1, registers a fatal accident and shows the popup.
		// The game should be paused (timeScale 0) while the popup is open. Cancelling fails the
		// test.
		System.Action crash = () =>
		{
			DataModel.IRace race;
			Assert.Equal(PurchaseResult.Success, model.RaceManager.StartRace(MapId.Map1, RaceMode.Standart, model.Garage.CurrentCar, out race));
			// Cleared before each crash so that each run starts from zero.
			CarController.times = 0;
			CarController.continuation = race.RegisterAccidentFatal(Opponent.Default);
			DataOwnerSample.ShowContinueRacePopup(() => continued++, () => Assert.Fail("cancelled"));
			Assert.Equal(0f, Time.timeScale);
			Assert.True(DataOwnerSample.Instance.continueRacePopup.shown);
		};

		crash();
		Assert.False(window.continueButtonFree.activeSelf);
		// With no tutorial mark the free button stays hidden and the continue costs 1 gold, as the
		// gold balance check below confirms.
		Assert.Equal("1", window.goldPriceLabel.text);
		window.continueButtonGold.SendMessage("OnClick");
		Assert.Equal(1, continued);
		Assert.Equal(gold - 1, (int)model.Account.Gold);
		Assert.Equal(1f, Time.timeScale);
		Assert.True(model.RaceManager.CurrentRace.ShieldActivity);
		// Stopped so that the next crash call can start a new race.
		model.RaceManager.CurrentRace.Stop();

		// OnShow is a static event. The handler marks every shown popup as the tutorial's, and the
		// finally block removes it so it cannot reach other tests.
		System.Action<MEContinueRace> tutorial = w => w.isTutorial = true;
		MEContinueRace.OnShow += tutorial;
		try
		{
			crash();
			Assert.True(window.continueButtonFree.activeSelf);
			window.continueButtonFree.SendMessage("OnClick");
			Assert.Equal(2, continued);
			// The free continue leaves gold at the level reached after the paid one.
			Assert.Equal(gold - 1, (int)model.Account.Gold);
			Assert.True(model.RaceManager.CurrentRace.ShieldActivity);
		}
		finally
		{
			MEContinueRace.OnShow -= tutorial;
		}
	}

	// In free ride a map above the player's level shows its needed level and no leagues, and the
	// start button starts no race on it; an open map starts in free ride.
	[Fact]
	public void AFreeRideMapAboveThePlayersLevelStartsNothing()
	{
		EngineHost.Reset();
		PlayerPrefs.DeleteAll();
		TestSetup.NewDevice();
		// Map2 needs level 5, which is above the level of the fresh device, so its card should
		// show as locked.
		var typeChoose = BuildMapMenu(Map(MapId.Map1, 1), Map(MapId.Map2, 1, 5));
		var start = new GameObject("start").AddComponent<StartRaceButton>();
		// The locked map is preselected, so the start tap below tries Map2 and no race may start.
		StartRaceTrackOnClick.raceToStartMapId = MapId.Map2;

		typeChoose.ShowFreeRide();
		var card = typeChoose.grid.elements[1].GetComponent<MEMapsSwitchableUIItem>().missionList;
		Assert.True(card.lockedContainer.activeSelf);
		Assert.Equal("5", card.neededLevel.text);
		Assert.False(card.leaguesList.gameObject.activeSelf);
		Assert.Equal(MEMissions.Type.FreeRide, MEMissions.type);
		start.SendMessage("OnClick");
		Frames(2f);
		Assert.Null(DataOwnerSample.DataModel.RaceManager.CurrentRace);

		// Tapping the open Map1 card moves the selection there, and the same start button then
		// loads a free-ride race on Map1.
		typeChoose.grid.elements[0].GetComponent<MEMapsSwitchableUIItem>().missionList.SendMessage("OnClick");
		start.SendMessage("OnClick");
		Frames(2f, () => Application.loadedLevelName == "Loading");
		Assert.Equal(MapId.Map1, DataOwnerSample.DataModel.RaceManager.CurrentRace.MapId);
	}
}
