using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using DataModel;
using DataModel.DataSpace;
using UnityEngine;
using Xunit;
using static Game;
using Task = MEMapInfo.Mission.Complexity.Task;

// Level missions: the level's missions move with the events of play, a finished set is claimed
// for the next level, a mission can be bought for gold, and progress outlives a restart. A
// campaign mission's tasks move with the events of its race.
public class MissionTests
{
	[Fact]
	public void MissionsProgressToALevelUp()
	{
		EngineHost.Reset();
		PlayerPrefs.DeleteAll();
		TestSetup.NewDevice();
		var model = StartGame();
		var missions = model.MissionManager;
		var statusChanges = new List<IMission>();
		missions.StatusChangedEvent += statusChanges.Add;
		var setChanges = 0;
		model.MissionSet.ChangedEvent += set => setChanges++;
		var getLevel = new GameObject("GetLevel").AddComponent<GetLevelButton>();

		Assert.Equal(new[] { MissionCategory.KnockCar, MissionCategory.NearMiss, MissionCategory.Nitro },
			missions.Missions.Select(mission => missions.GetMissionDatas(0).Single(data => data.LocalizationKey == mission.LocalizationKey).Category));
		for (var i = 0; i < 4; i++) missions.RegisterEvent(MissionCategory.KnockCar, 1);
		missions.RegisterEvent(MissionCategory.NearMiss, 5);
		Assert.Equal(new[] { 4, 5, 0 }, missions.Missions.Select(mission => mission.Progress));
		Assert.Equal(new[] { MissionStatus.Active, MissionStatus.Completed, MissionStatus.Active }, missions.Missions.Select(mission => mission.Status));

		// Not every mission is done: the level can't be claimed yet.
		getLevel.SendMessage("OnClick");
		Assert.Equal(1, (int)model.Account.Level);

		missions.RegisterEvent(MissionCategory.KnockCar, 1);
		missions.RegisterEvent(MissionCategory.Nitro, 2);
		Assert.All(missions.Missions, mission => Assert.NotEqual(MissionStatus.Active, mission.Status));
		Assert.Equal(3, statusChanges.Count);
		Assert.Equal(new[] { -1, 2, 1, 3 }, model.gamedatas.Missions);

		var gold = (int)model.Account.Gold;
		getLevel.SendMessage("OnClick");
		Assert.Equal(2, (int)model.Account.Level);
		Assert.Equal(gold + model.GoldForLevelUp(2), (int)model.Account.Gold);
		// The level bar starts the new level empty, and the next level needs its own span.
		Assert.Equal(new[] { 0, 95 }, new int[] { model.Account.ExperienceCurrentLevel, model.Account.ExperienceCurrentLevelMax });
		Assert.Equal(1, setChanges);
		Assert.Equal(missions.GetMissionDatas(1).Select(data => data.LocalizationKey), missions.Missions.Select(mission => mission.LocalizationKey));
		Assert.All(missions.Missions, mission => Assert.Equal(MissionStatus.Active, mission.Status));

		// The claimed level is not claimed twice.
		getLevel.SendMessage("OnClick");
		Assert.Equal(2, (int)model.Account.Level);
	}

	[Fact]
	public void TotalsKeepTheBestAndAPlaceCountsUpToTheRequirement()
	{
		EngineHost.Reset();
		PlayerPrefs.DeleteAll();
		TestSetup.NewDevice();
		var model = StartGame();
		var missions = model.MissionManager;

		// Level 2 has Combo 3: combo levels come as a total, the best one counts.
		model.gamedatas.Level = 2;
		missions.RegisterEvent(MissionCategory.Combo, 2);
		missions.RegisterEvent(MissionCategory.Combo, 1);
		Assert.Equal(2, missions.Missions[0].Progress);
		Assert.Equal(MissionStatus.Active, missions.Missions[0].Status);

		// Level 7 has WeekTourPlace 3: fifth place does nothing, third place does it.
		model.gamedatas.Level = 7;
		missions.RegisterEvent(MissionCategory.WeekTourPlace, 5);
		Assert.Equal(MissionStatus.Active, missions.Missions[0].Status);
		missions.RegisterEvent(MissionCategory.WeekTourPlace, 3);
		Assert.Equal(MissionStatus.Completed, missions.Missions[0].Status);
	}

	[Fact]
	public void BuyingAMissionTakesGoldAndIsRefusedWithoutIt()
	{
		EngineHost.Reset();
		PlayerPrefs.DeleteAll();
		TestSetup.NewDevice();
		var model = StartGame();
		var mission = model.MissionManager.Missions[0];
		IMission changed = null;
		mission.StatusChangedEvent += m => changed = m;

		model.gamedatas.Gold = (int)mission.MissionCost - 1;
		Assert.Equal(PurchaseResult.FailNotEnoughGold, mission.Purchase());
		Assert.Equal(MissionStatus.Active, mission.Status);
		Assert.Equal((int)mission.MissionCost - 1, (int)model.Account.Gold);

		model.Account.AddGold(1);
		Assert.Equal(PurchaseResult.Success, mission.Purchase());
		Assert.Equal(0, (int)model.Account.Gold);
		Assert.Equal(MissionStatus.Purchased, mission.Status);
		Assert.Same(mission, changed);
		Assert.Contains(1, model.gamedatas.Missions);
		Assert.Equal(PurchaseResult.AlreadyPurchased, mission.Purchase());
	}

	[Fact]
	public void ProgressAndDoneMissionsOutliveARestart()
	{
		EngineHost.Reset();
		PlayerPrefs.DeleteAll();
		TestSetup.NewDevice();
		var missions = StartGame().MissionManager;
		missions.RegisterEvent(MissionCategory.KnockCar, 3);
		missions.RegisterEvent(MissionCategory.NearMiss, 5);

		missions = Restart().MissionManager;
		Assert.Equal(new[] { 3, 5 }, missions.Missions.Take(2).Select(mission => mission.Progress));
		Assert.Equal(new[] { MissionStatus.Active, MissionStatus.Completed, MissionStatus.Active }, missions.Missions.Select(mission => mission.Status));
	}

	// The in-race HUD line of a campaign task: it shows "count/needed".
	static UILabel TaskCount(int taskIndex)
	{
		var hud = new GameObject("task" + taskIndex);
		hud.SetActive(false);
		var ui = hud.AddComponent<MEMissionUIGame>();
		ui.taskIndex = taskIndex;
		ui.timeLabel = Add<UILabel>("time", ui);
		ui.textLabel = Add<UILabel>("text", ui);
		ui.countLabel = Add<UILabel>("count", ui);
		ui.progress = Add<UISprite>("progress", ui);
		ui.timeContainer = Child("timeContainer", ui);
		ui.completed = Child("completed", ui);
		hud.SetActive(true);
		return ui.countLabel;
	}

	// A new player's campaign race on Map1 with a mission of two counted tasks, as the start button
	// sets it, in the road scene with the missions, their HUD lines and the scoring events.
	static IRace CampaignRace(MEMapInfo.Mission.Complexity complexity, out UILabel first, out UILabel second)
	{
		EngineHost.Reset();
		PlayerPrefs.DeleteAll();
		TestSetup.NewDevice();
		var model = BootGame();
		MEMissions.mapInfo = ScriptableObject.CreateInstance<MEMapInfo>();
		MEMissions.mapInfo.missions = new[] { new MEMapInfo.Mission { id = 1, easy = complexity } };
		MEMissions.currentMission = MEMissions.mapInfo.missions[0];
		MEMissions.currentComplexityLevel = MEMapInfo.ComplexityLevel.Easy;
		MEMissions.currentComplexity = complexity;
		complexity.trafficSettings = new MEMapInfo.Mission.Complexity.TrafficSettings();
		MEMissions.type = MEMissions.Type.Campaign;
		StartRaceTrackOnClick.raceToStartMapId = MapId.Map1;
		IRace race;
		Assert.Equal(PurchaseResult.Success, model.RaceManager.StartRace(MapId.Map1, RaceMode.Standart, model.Garage.CurrentCar, out race));
		RaceGameplayTests.BuildRoadScene();
		var missions = new GameObject("missions").AddComponent<MEMissions>();
		missions.mapsInfo = ScriptableObject.CreateInstance<MEMapsInfo>();
		typeof(MEMapsInfo).GetField("maps", BindingFlags.NonPublic | BindingFlags.Instance).SetValue(missions.mapsInfo, new[] { MEMissions.mapInfo });
		missions.missionCompletedWindow = Add<MEMissionsUIEndWindow>("completed");
		missions.missionCompletedWindow.window = Add<MEMissionsWindow>("window", missions.missionCompletedWindow);
		missions.missionCompletedWindow.window.tweener = missions.missionCompletedWindow.gameObject.AddComponent<ME.Tweener>();
		first = TaskCount(0);
		second = TaskCount(1);
		new GameObject("events").AddComponent<MERegisterEventUI>();
		Frames(0.1f);
		return race;
	}

	// The mission "3 near misses and their points": cars passing beside the player move both
	// tasks, and the mission completes, stops the race and pays.
	[Fact]
	public void NearMissesCompleteACampaignMissionAndPay()
	{
		var complexity = new MEMapInfo.Mission.Complexity
		{
			award = new MEMapInfo.Mission.Complexity.Award { cash = 100, experience = 10 },
			task = new Task { id = Task.Id.Nearmiss, count = true, neededCount = 3 },
			secondTask = new Task { id = Task.Id.PointsNearmiss, count = true },
		};
		UILabel nearMisses, nearMissPoints;
		IRace race = CampaignRace(complexity, out nearMisses, out nearMissPoints);
		var model = DataOwnerSample.DataModel;
		int points = MERegisterConfig.GetValue(Task.Id.PointsNearmiss);
		complexity.secondTask.neededCount = 3 * points;

		int cash = model.Account.Cash;
		RaceGameplayTests.Traffic(20f, -3.5f);
		Frames(1.6f);
		Assert.Equal("1/3", nearMisses.text);
		Assert.Equal(points + "/" + 3 * points, nearMissPoints.text);
		RaceGameplayTests.Traffic(20f, 3.5f);
		RaceGameplayTests.Traffic(40f, -3.5f);
		Frames(3f);
		Assert.True(complexity.IsCompleted(MapId.Map1, 1, MEMapInfo.ComplexityLevel.Easy));
		Assert.Null(model.RaceManager.CurrentRace);
		// The race's cash and the award.
		Assert.Equal(cash + (int)race.Cash + 100, (int)model.Account.Cash);
	}

	// The other instant events move their tasks: a mirror hit, a knocked car thrown into another (a
	// double bump) and a springboard jumped and landed, each counted once.
	[Fact]
	public void MirrorsKnockedCarsDoubleBumpsAndSpringboardsMoveTheirTasks()
	{
		var complexity = new MEMapInfo.Mission.Complexity();
		System.Action<Task.Id, Task.Id> tasks = (firstId, secondId) =>
		{
			complexity.task = new Task { id = firstId, count = true, neededCount = 1000 };
			complexity.secondTask = new Task { id = secondId, count = true, neededCount = 1000 };
		};
		tasks(Task.Id.Mirrors, Task.Id.PointsMirrors);
		UILabel first, second;
		CampaignRace(complexity, out first, out second);

		// The player steers gently into a car alongside: its mirror breaks.
		LBMobBehaviour mirror = RaceGameplayTests.Traffic(12f, -2.4f);
		mirror.isDestroyable = true;
		Frames(1f, () => mirror.transform.position.x < 2f);
		SliderCentric.steerValue = 0.6f;
		Frames(1f, () => mirror.isMirrorHit);
		SliderCentric.steerValue = 0.5f;
		Assert.Equal("1/1000", first.text);
		Assert.Equal(MERegisterConfig.GetValue(Task.Id.PointsMirrors) + "/1000", second.text);

		// Hard into the next car: it is knocked and thrown into the car beyond it.
		tasks(Task.Id.PointsKnockCar, Task.Id.DoubleBump);
		LBMobBehaviour knocked = RaceGameplayTests.Traffic(12f, -2.4f), hit = RaceGameplayTests.Traffic(12f, -4.8f);
		knocked.isDestroyable = hit.isDestroyable = true;
		LBTrafficGenerator.Instance.RegisterBot(knocked);
		LBTrafficGenerator.Instance.RegisterBot(hit);
		int bumps = 0;
		System.Action bump = () => bumps++;
		mobsCollisionDetection.OnDoubleBump += bump;
		Frames(1f, () => knocked.transform.position.x < 2f);
		SliderCentric.steerValue = 1f;
		Frames(1f, () => knocked.isTouched);
		SliderCentric.steerValue = 0.5f;
		Assert.Equal(MERegisterConfig.GetValue(Task.Id.PointsKnockCar) + "/1000", first.text);
		Frames(1f, () => bumps > 0);
		mobsCollisionDetection.OnDoubleBump -= bump;
		Assert.NotEqual(0, bumps);
		Assert.Equal(bumps + "/1000", second.text);

		// A springboard comes down the player's lane: the car jumps it and lands.
		tasks(Task.Id.Springboards, Task.Id.PointsSpringboards);
		var ramp = new GameObject("ramp");
		ramp.SetActive(false);
		var springboard = ramp.AddComponent<Trampline>();
		springboard.mobBehaviour = ramp.AddComponent<LBMobBehaviour>();
		springboard.tweener = ramp.AddComponent<ME.Tweener>();
		springboard.start = Add<ME.MECollider>("start", springboard);
		springboard.end = Add<ME.MECollider>("end", springboard);
		springboard.end.transform.position = new Vector3(5f, 1f, 0f);
		springboard.startPoint = springboard.start.transform;
		springboard.endPoint = springboard.end.transform;
		ramp.transform.position = new Vector3(30f, 0f, 0f);
		ramp.SetActive(true);
		Frames(3f, () => CarController.isOnTrampoline);
		Assert.True(CarController.isOnTrampoline);
		Frames(5f, () => !CarController.isOnTrampoline);
		Assert.False(CarController.isOnTrampoline);
		Assert.Equal("1/1000", first.text);
	}
}
