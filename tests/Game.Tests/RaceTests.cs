using System.Collections.Generic;
using DataModel;
using DataModel.DataSpace;
using UnityEngine;
using Xunit;
using static Game;

// Races through the data model of a new player (the template: 10 gold, 1000 cash, fuel 10, the
// Golf: income factor 1, its own life and no bonus life). Race settings: BaseReward 100, truck
// factor 1.5, combo 3 factor 3, 10 pursuit points an accident (level = sqrt(points / 10)), nitro
// 2 points a second, distance 1 point a unit; Map2 has cash factor 1.1 and a first continuation
// of 1 gold.
public class RaceTests
{
	[Fact]
	public void WholeRaceWithAPaidContinuationCreditsItsCash()
	{
		EngineHost.Reset();
		PlayerPrefs.DeleteAll();
		TestSetup.NewDevice();
		var model = StartGame();
		var raceManager = model.RaceManager;
		var started = new List<IRace>();
		raceManager.RaceStartEvent += started.Add;
		// A campaign race, as MEMapsUIStartRace starts it (a free ride's record also goes to the
		// platform boards, SocialLeaderboards).
		MEMissions.type = MEMissions.Type.Campaign;
		StartRaceTrackOnClick.raceToStartMapId = MapId.Map2;

		IRace race;
		Assert.Equal(PurchaseResult.Success, raceManager.StartRace(MapId.Map2, RaceMode.Standart, model.Garage.CurrentCar, out race));
		Assert.Same(race, raceManager.CurrentRace);
		Assert.Equal(new[] { race }, started);
		Assert.Equal(RaceStatus.Wait, race.Status);
		Assert.Equal(9, (int)model.FuelCan.Fuel);

		var levels = new List<int>();
		race.PursuitLevelChangedEvent += levels.Add;
		race.RegisterAccident(Opponent.Truck, 3);
		Assert.Equal(495, (int)race.Cash);
		Assert.Equal(10, race.PursuitPoints);
		Assert.Equal(new[] { 1 }, levels);
		race.RegisterNitroActivation(3f);
		race.Distance = 500f;
		Assert.Equal(506, race.RaitingPoints);

		var continuation = race.RegisterAccidentFatal(Opponent.Default);
		Assert.Equal(1, (int)continuation.ContinuationPrice.Gold);
		Assert.Equal(PurchaseResult.Success, continuation.PurchaseContinuation(Currency.Gold));
		Assert.Equal(9, (int)model.Account.Gold);
		Assert.True(race.ShieldActivity);
		Assert.Equal(RaceStatus.InProgress, race.Status);
		// The car's one life is spent: the next crash ends the race.
		Assert.Null(race.RegisterAccidentFatal(Opponent.Default));

		bool completed;
		RaceResult result;
		Assert.True(race.Stop(out completed, out result));
		MEMissions.type = MEMissions.Type.FreeRide;
		Assert.True(completed);
		Assert.Equal(495, (int)result.TotalCash);
		Assert.Equal(1, result.Accidents.Trucks);
		Assert.Equal(1, result.Accidents.Combo3X);
		Assert.Equal(1495, (int)model.Account.Cash);
		Assert.Same(result, raceManager.LastResults);
		Assert.Equal(506, raceManager.BestResult);
		Assert.Equal(1, raceManager.RaceCounter);
		Assert.Equal(RaceStatus.Finished, race.Status);
		Assert.Null(raceManager.CurrentRace);
	}

	[Fact]
	public void StartIsRefusedWithoutFuelButTheTutorialIsFree()
	{
		EngineHost.Reset();
		PlayerPrefs.DeleteAll();
		TestSetup.NewDevice();
		var model = StartGame();
		var raceManager = model.RaceManager;
		StartRaceTrackOnClick.raceToStartMapId = MapId.Map1;
		IRace race;
		for (var i = 0; i < 10; i++)
		{
			Assert.Equal(PurchaseResult.Success, raceManager.StartRace(MapId.Map1, RaceMode.Standart, model.Garage.CurrentCar, out race));
			race.Stop();
		}

		Assert.Equal(PurchaseResult.FailNotEnoughFuel, raceManager.StartRace(MapId.Map1, RaceMode.Standart, model.Garage.CurrentCar, out race));
		Assert.Null(race);
		Assert.Null(raceManager.CurrentRace);
		Assert.Equal(0, (int)model.FuelCan.Fuel);

		StartRaceTrackOnClick.raceToStartMapId = MapId.Tutorial;
		Assert.Equal(PurchaseResult.Success, raceManager.StartRace(MapId.Tutorial, RaceMode.Standart, model.Garage.CurrentCar, out race));
		Assert.Equal(0, (int)model.FuelCan.Fuel);
	}

	// The debug screen (DataModelSample) as the player clicks it, the map screen's selection left
	// at Tutorial: the race's own map decides the fuel. A NoMap race (no map params) has no
	// continuation: a fatal accident ends it. "use up" empties the tank; then a Map1 race is refused
	// and Refill shows.
	[Fact]
	public void DebugScreenRacesTakeFuelAndANoMapCrashEndsTheRace()
	{
		EngineHost.Reset();
		PlayerPrefs.DeleteAll();
		TestSetup.NewDevice();
		var model = StartGame();
		StartRaceTrackOnClick.raceToStartMapId = MapId.Tutorial;
		Add<DataModelSample>("sample");
		EngineHost.Frame(0.1f);
		System.Action<string> click = text => { EngineHost.Click(text); EngineHost.Frame(0.1f); EngineHost.Frame(0.1f); };
		System.Func<string, bool> shown = text => EngineHost.GuiControls.Exists(c => c.Text == text);

		click("Map1");
		click("Start");
		Assert.True(shown("Fuel: 9/10"));
		click("Cancel");
		click("NoMap");
		click("Start");
		click("Fatal");
		click("Default");
		Assert.True(shown("Ok"));
		click("Ok");
		click("Cancel");
		for (var i = 0; i < 8; i++)
			click("use up");
		Assert.True(shown("Fuel: 0/10"));
		Assert.False(shown("use up"));
		Assert.Contains(EngineHost.GuiControls, c => c.Text.StartsWith("Refill"));

		click("Race...");
		click("Map1");
		click("Start");
		Assert.Null(model.RaceManager.CurrentRace);
		Assert.True(shown("Start"));
	}
}
