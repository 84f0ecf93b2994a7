using System;
using DataModel;
using DataModel.DataSpace;
using UnityEngine;
using Xunit;
using static Game;

// The template profile (src/Resources/Datas): 10 gold, 1000 cash, the Golf, fuel 10 of 10.
// These tests keep to the local model: the login goes where nothing answers, as when no server runs
// (ServerTests cover the server), and no server save is left from an earlier start.
public class DataModelTests : IDisposable
{
	readonly string url = ServerActions.Config.url;

	public DataModelTests()
	{
		ServerActions.Config.url = "http://127.0.0.1:1/";
		ServerActions.ServerActions.dataAvailableReset();
	}

	public void Dispose()
	{
		ServerActions.Config.url = url;
	}

	static TimeSpan Period
	{
		get { return TimeSpan.FromSeconds(ServerActions.ServerActions.fuelRespawnTime); }
	}

	[Fact]
	public void NewProfileFromTheTemplateIsLoadedBackByASecondOwner()
	{
		EngineHost.Reset();
		PlayerPrefs.DeleteAll();
		IDataModel first = StartGame();
		Assert.Equal(first.UniqueId, PlayerPrefs.GetString(SystemInfo.deviceUniqueIdentifier + "1"));
		Assert.Equal(CarId.Golf, first.Garage.CurrentCar.CarId);
		first.Account.AddCash(250);

		IDataModel second = Restart();

		Assert.NotSame(first, second);
		Assert.Equal(first.UniqueId, second.UniqueId);
		Assert.Equal(first.gamedatas.RegistrationDateTime, second.gamedatas.RegistrationDateTime);
		Assert.Equal(1250, (int)second.Account.Cash);
	}

	// The colour set after the purchase is the one saved (it was saved before it changed); the car
	// the profile has can't be bought again.
	[Fact]
	public void ColourBoughtThroughTheShopAndSetIsKeptAfterARestart()
	{
		EngineHost.Reset();
		PlayerPrefs.DeleteAll();
		IDataModel model = StartGame();
		ICar golf = model.Garage.CurrentCar;
		ColorId colour = golf.GetColors(false)[0];

		Assert.Equal(PurchaseResult.AlreadyPurchased, model.CarShop.Purchase(CarId.Golf, colour, Currency.Gold, out _));
		Assert.Equal(PurchaseResult.FailNotEnoughCash, model.CarShop.Purchase(golf, colour, Currency.Cash));
		Assert.Equal(PurchaseResult.Success, model.CarShop.Purchase(golf, colour, Currency.Gold));
		Assert.True(golf.SetColor(colour));
		model = Restart();

		golf = model.Garage.GetCar(CarId.Golf);
		Assert.True(golf.IsPurchased(colour));
		Assert.Equal(colour, golf.ColorId);
		Assert.Equal(8, (int)model.Account.Gold);
	}

	[Fact]
	public void FuelIsSpentRefilledRespawnedAndUpgraded()
	{
		EngineHost.Reset();
		PlayerPrefs.DeleteAll();
		IDataModel model = StartGame();
		IFuelCan can = model.FuelCan;
		IRace race;

		// The map chosen on the map screen; a tutorial race is free.
		StartRaceTrackOnClick.raceToStartMapId = MapId.Map1;
		Assert.Equal(PurchaseResult.Success, model.RaceManager.StartRace(MapId.Map1, RaceMode.Standart, model.Garage.CurrentCar, out race));
		StartRaceTrackOnClick.raceToStartMapId = MapId.Tutorial;
		model.RaceManager.StopRace();
		Assert.Equal(9, (int)can.Fuel);
		Assert.Equal(PurchaseResult.Success, can.Refill());
		Assert.Equal(10, (int)can.Fuel);
		Assert.Equal(0, (int)model.Account.Gold);
		Assert.Equal(PurchaseResult.FailNotEnoughGold, can.Refill());

		// A unit spent a period and a second ago comes back at the timer's next check (once a second
		// of game time).
		model.gamedatas.FuelSet(9, DateTime.UtcNow - Period - TimeSpan.FromSeconds(1));
		Frames(1.5f, null, 0.25f);
		Assert.Equal(10, (int)can.Fuel);

		model.Account.AddGold(10);
		Assert.Equal(10, can.GetUpgradeCost());
		Assert.Equal(PurchaseResult.Success, can.Upgrade());
		Assert.Equal(15, (int)can.Tankage);
		Assert.Equal(15, (int)can.Fuel);
		Assert.Equal(0, (int)model.Account.Gold);
	}

	// Whole periods passed while the game was closed come back at the start; the part of a period
	// already run is kept.
	[Fact]
	public void FuelComesBackForTheTimeTheGameWasClosed()
	{
		EngineHost.Reset();
		PlayerPrefs.DeleteAll();
		StartGame().gamedatas.FuelSet(6, DateTime.UtcNow - Period - Period - TimeSpan.FromTicks(Period.Ticks / 2));

		IFuelCan can = Restart().FuelCan;
		Frames(1.5f, null, 0.25f);

		TimeSpan half = TimeSpan.FromTicks(Period.Ticks / 2);
		Assert.Equal(8, (int)can.Fuel);
		Assert.InRange(can.Respawn, half - TimeSpan.FromSeconds(5), half);
		Assert.InRange(can.RespawnAll, half + Period - TimeSpan.FromSeconds(5), half + Period);
	}

	// A car's max-fuel bonus is added to the tankage read, and an upgrade keeps it out of the base.
	[Fact]
	public void TankageUpgradeWithACarBonusKeepsTheBonusOutOfTheSave()
	{
		EngineHost.Reset();
		PlayerPrefs.DeleteAll();
		IDataModel model = StartGame();
		ICar pagani;
		model.CarShop.AwardCar(CarId.Pagani, ColorId.Black, out pagani);
		model.Account.AddGold(10);
		Assert.Equal(11, (int)model.FuelCan.Tankage);

		Assert.Equal(10, model.FuelCan.GetUpgradeCost());
		Assert.Equal(PurchaseResult.Success, model.FuelCan.Upgrade());
		Assert.Equal(16, (int)model.FuelCan.Tankage);

		Assert.Equal(16, (int)Restart().FuelCan.Tankage);
	}

	// ResetButton (GameModel.Reset) after a tank upgrade on the debug screen: the screen's listener
	// is told of the template's tank, so the offer is again a 10-gold button.
	[Fact]
	public void AfterAResetTheDebugScreenOffersTheTemplatesTankUpgrade()
	{
		EngineHost.Reset();
		PlayerPrefs.DeleteAll();
		StartGame();
		Add<DataModelSample>("sample");
		EngineHost.Frame(0.1f);
		EngineHost.Click("Cancel");
		EngineHost.Frame(0.1f);
		EngineHost.Click("Upgrade to 15/15\n10 gold(s)");
		EngineHost.Frame(0.1f);
		EngineHost.Frame(0.1f);
		Assert.Contains(EngineHost.GuiControls, c => c.Text == "Fuel: 15/15");

		Add<ResetButton>("reset").SendMessage("OnClick");
		EngineHost.Frame(0.1f);
		Assert.Contains(EngineHost.GuiControls, c => c.Kind == "Button" && c.Text == "Upgrade to 15/15\n10 gold(s)");
	}
}
