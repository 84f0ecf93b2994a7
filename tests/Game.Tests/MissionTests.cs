using System.Collections.Generic;
using System.Linq;
using DataModel;
using DataModel.DataSpace;
using UnityEngine;
using Xunit;
using static Game;

// Level missions: the level's missions move with the events of play, a finished set is claimed
// for the next level, a mission can be bought for gold, and progress outlives a restart.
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
}
