using System;
using System.Linq;
using System.Reflection;
using DataModel;
using DataModel.DataSpace;
using UnityEngine;
using Xunit;
using static Game;

// The menu jobs: legacy-profile migration, server awards, the update popup, the garage choice, the
// unlock-now and daily car sale windows, cash for gold, gold packs, daily bonus, skills, level-up.
// The template profile (src/Resources/Datas): 10 gold, 1000 cash, level 1, the Golf (black), fuel 10.
public class MenuJobsTests : IDisposable
{
	public MenuJobsTests()
	{
		TestSetup.NewDevice();
		EngineHost.Reset();
		PlayerPrefs.DeleteAll();
		CarCell.lastClickedCell = null;
		ServerActions.ServerActions.date = string.Empty;
		ServerActions.ServerActions.userWasYesterday = false;
		ServerActions.ServerActions.awards.Clear();
	}

	public void Dispose()
	{
		EngineHost.Reset();
		ServerActions.ServerActions.dataAvailableReset();
		ServerActions.ServerActions.date = string.Empty;
		ServerActions.ServerActions.userWasYesterday = false;
		Environment.SetEnvironmentVariable("UNITY_DEVICE_ID", null);
	}

	// A reply line of the game server, handed to ServerActions as the query stack does.
	static void ServerReply(string line)
	{
		typeof(ServerActions.ServerActions).GetMethod("TaskCompleted", BindingFlags.NonPublic | BindingFlags.Static)
			.Invoke(null, new object[] { 0, line, ServerActions.Config.url });
	}

	internal static DataOwnerSample.Popup Popup(string name)
	{
		var popup = new DataOwnerSample.Popup { go = new GameObject(name), text = Add<UILabel>("text"), value = Add<UILabel>("value"),
			ok = Add<TBTap>("ok"), cancel = Add<TBTap>("cancel"), cancelContainer = new GameObject("cancelContainer") };
		popup.go.SetActive(false);
		return popup;
	}

	static MEMissionsWindow Window(string name)
	{
		var window = Add<MEMissionsWindow>(name);
		window.tweener = window.gameObject.AddComponent<ME.Tweener>();
		return window;
	}

	static MECashToGoldWindow CashToGoldWindow()
	{
		var window = Add<MECashToGoldWindow>("cashToGold");
		window.text = Add<UILabel>("text", window);
		window.gameObject.SetActive(false);
		return window;
	}

	// A profile written by a version before 1.6 (no "NewVersion1.6" flag) is reset once on its
	// next start: the tutorial again and (level - 1) * 10 gold.
	[Fact]
	public void LegacyProfileIsMigratedOnceOnItsNextStart()
	{
		var model = StartGame(LoginAnswered);
		model.gamedatas.Level = 4;
		model.isTutorialCompleted = true;
		PlayerPrefs.DeleteKey("NewVersion1.6");

		model = Restart(LoginAnswered);
		Assert.False(model.isTutorialCompleted);
		Assert.Equal(40, (int)model.Account.Gold);
		Assert.Equal(1, PlayerPrefs.GetInt("NewVersion1.6"));

		model.isTutorialCompleted = true;
		model = Restart(LoginAnswered);
		Assert.True(model.isTutorialCompleted);
		Assert.Equal(40, (int)model.Account.Gold);
	}

	// Awards the server sends are granted and shown one at a time; an owned car shows nothing.
	[Fact]
	public void ServerAwardsAreGrantedAndShownOneAtATime()
	{
		var model = StartGame(LoginAnswered);
		var owner = DataOwnerSample.Instance;
		owner.popupAwardCash = Popup("awardCash");
		owner.popupAwardGold = Popup("awardGold");
		owner.popupAwardCar = Popup("awardCar");
		owner.popupWeeklyTournament = Popup("weekly");

		ServerReply("{\"result\":\"AWARDS\",\"awards\":[" +
			"{\"awardType\":1,\"value\":500,\"windowType\":2}," +
			"{\"awardType\":3,\"value\":" + (int)CarId.Golf + ",\"windowType\":2}," +
			"{\"awardType\":3,\"value\":" + (int)CarId.Audi + ",\"windowType\":2}," +
			"{\"awardType\":2,\"value\":7,\"windowType\":2}," +
			"{\"awardType\":0,\"value\":300,\"windowType\":1}]}");

		Assert.Equal(1500, (int)model.Account.Cash);
		Assert.True(owner.popupAwardCash.go.activeSelf);
		Assert.Equal("500", owner.popupAwardCash.value.text);
		Assert.Null(model.Garage.GetCar(CarId.Audi));
		owner.popupAwardCash.ok.SendMessage("OnClick");
		EngineHost.Frame(0.1f);

		Assert.False(owner.popupAwardCash.go.activeSelf);
		Assert.True(owner.popupAwardCar.go.activeSelf);
		Assert.Equal(ColorId.Black, model.Garage.GetCar(CarId.Audi).ColorId);
		owner.popupAwardCar.ok.SendMessage("OnClick");
		EngineHost.Frame(0.1f);

		Assert.Equal(17, (int)model.Account.Gold);
		owner.popupAwardGold.ok.SendMessage("OnClick");
		EngineHost.Frame(0.1f);

		Assert.Equal(1800, (int)model.Account.Cash);
		Assert.True(owner.popupWeeklyTournament.go.activeSelf);
		owner.popupWeeklyTournament.ok.SendMessage("OnClick");
		EngineHost.Frame(0.1f);
		Assert.Empty(ServerActions.ServerActions.awards);
		Assert.Equal(2, model.Garage.Cars.Count());
	}

	static void VersionsFile(string json)
	{
		typeof(ServerActions.ServerActions).GetMethod("VersionCheck", BindingFlags.NonPublic | BindingFlags.Static)
			.Invoke(null, new object[] { json });
	}

	// A newer version in Versions.json asks for the update; a critical one cannot be cancelled.
	// Coming back to the game does not show it again, so one tap opens the link once.
	[Fact]
	public void NewerServerVersionShowsTheUpdatePopup()
	{
		StartGame(LoginAnswered).isTutorialCompleted = true;
		var owner = DataOwnerSample.Instance;
		owner.popupNeedUpdate = Popup("needUpdate");

		VersionsFile("{\"android\":{\"default\":{\"version\":" + CurrentBundle.versionStrong + ",\"url\":\"http://127.0.0.1/update\"}}}");
		Assert.False(owner.popupNeedUpdate.go.activeSelf);

		VersionsFile("{\"android\":{\"default\":{\"version\":" + (CurrentBundle.versionStrong + 1) + ",\"critical\":true,\"url\":\"http://127.0.0.1/update\"}}}");
		Assert.True(owner.popupNeedUpdate.go.activeSelf);
		Assert.False(owner.popupNeedUpdate.cancelContainer.activeSelf);
		owner.popupNeedUpdate.ok.SendMessage("OnClick");
		Assert.Contains("http://127.0.0.1/update", EngineHost.OpenedUrls);

		owner.OnApplicationFocus(false);
		owner.OnApplicationFocus(true);
		EngineHost.OpenedUrls.Clear();
		owner.popupNeedUpdate.ok.SendMessage("OnClick");
		Assert.Single(EngineHost.OpenedUrls);
	}

	// In the garage, a tapped owned car turns onto the podium and its install button makes it
	// the current car, kept in the save.
	[Fact]
	public void GarageInstallMakesTheTappedCarCurrent()
	{
		var model = StartGame(LoginAnswered);
		ICar z350;
		model.CarShop.AwardCar(CarId.Z350, ColorId.Black, out z350);
		ShopTests.Showroom(CarLoader.ShowroomType.GARAGE, true);
		var installPopup = ShopTests.Popup("installWindow");
		var cell = ShopTests.Cell(CarId.Z350, ShopTests.Popup("buyWindow"), installPopup);
		EngineHost.Frame(0.1f);

		cell.OnTap();
		Frames(2.5f, null, 0.1f);
		Assert.Equal(CarId.Z350, model.Garage.CurrentVisibleCarId);
		Assert.True(installPopup.cashButton.gameObject.activeSelf);
		installPopup.cashButton.SendMessage("OnClick");

		Assert.Same(z350, model.Garage.CurrentCar);
		Assert.False(installPopup.cashButton.gameObject.activeSelf);
		Assert.Equal(CarId.Z350, Restart(LoginAnswered).Garage.CurrentCar.CarId);
	}

	// A car above the player's level is unlocked for (needLevel - level) * 100 gold; short of
	// gold the carrier billing is asked, which never answers here: nothing is granted.
	[Fact]
	public void LevelLockedCarIsUnlockedForGoldOnlyWhenPaid()
	{
		var model = StartGame(LoginAnswered);
		ShopTests.Showroom(CarLoader.ShowroomType.SHOP, true);
		var unlock = Add<MEUnlockNowCar>("unlockNow");
		unlock.text = Add<UILabel>("text", unlock);
		unlock.gameObject.SetActive(false);
		var popup = ShopTests.Popup("buyWindow");
		var audi = ShopTests.Cell(CarId.Audi, popup);
		EngineHost.Frame(0.1f);

		audi.OnTap();
		popup.unlockNowButton.SendMessage("OnClick");
		Assert.True(unlock.gameObject.activeSelf);
		unlock.Buy();
		Assert.Null(model.Garage.GetCar(CarId.Audi));
		Assert.Equal(10, (int)model.Account.Gold);

		model.Account.AddGold(190);
		unlock.Buy();
		Assert.Equal(0, (int)model.Account.Gold);
		Assert.Equal(CarId.Audi, model.Garage.CurrentCar.CarId);
	}

	static MECarSale CarSale()
	{
		var sale = Add<MECarSale>("carSale");
		sale.meWindow = Window("saleWindow");
		sale.carTitle = Add<UILabel>("title", sale);
		sale.carIcon = Add<UITexture>("icon", sale);
		sale.carIcon.material = new Material(new Shader());
		sale.oldPrice = Add<UILabel>("oldPrice", sale);
		sale.newPrice = Add<UILabel>("newPrice", sale);
		return sale;
	}

	// Once per server date, a car of the player's level that he cannot pay for is offered
	// at half its cash price, and bought in white; offline no sale shows.
	[Fact]
	public void DailyCarSaleSellsAtHalfPriceOncePerServerDate()
	{
		var model = StartGame(LoginAnswered);
		Add<WindowsStack>("windowsStack");
		var sale = CarSale();
		model.gamedatas.Level = 3;
		EngineHost.Frame(0.1f);

		// Offline: no server date.
		ServerActions.ServerActions.date = string.Empty;
		Assert.Equal(CarId.None, MECarSale.TryToShowSale());
		ServerActions.ServerActions.date = "2026-12-13";
		CarId car = MECarSale.TryToShowSale();
		Assert.Contains(car, new[] { CarId.Z350, CarId.Audi });
		Assert.True(sale.meWindow.gameObject.activeSelf);
		Price price;
		model.CarShop.CarsPriceList.GetPrice(car, out price);
		int salePrice = (int)price.Cash.Value / 2;
		model.Account.AddCash(salePrice);

		sale.OnOK();
		Assert.Equal(ColorId.White, model.Garage.GetCar(car).ColorId);
		Assert.Equal(1000, (int)model.Account.Cash);
		Assert.Equal(CarId.None, MECarSale.TryToShowSale());
	}

	// A car short of cash is paid with 1 gold per 1000 cash missing; short of that gold the
	// carrier billing is asked, which never answers: nothing is granted.
	[Fact]
	public void CashShortfallIsCoveredWithGold()
	{
		var model = StartGame(LoginAnswered);
		ShopTests.Showroom(CarLoader.ShowroomType.SHOP, true);
		Add<CarGridManager>("grid");
		var window = CashToGoldWindow();
		var popup = ShopTests.Popup("buyWindow");
		var z350 = ShopTests.Cell(CarId.Z350, popup);
		EngineHost.Frame(0.1f);

		z350.OnTap();
		popup.cashButton.SendMessage("OnClick");
		Assert.True(window.gameObject.activeSelf);
		window.Buy();
		Assert.Equal(1, (int)model.Account.Gold);
		Assert.Equal(0, (int)model.Account.Cash);
		Assert.Equal(CarId.Z350, model.Garage.CurrentCar.CarId);

		popup = ShopTests.Popup("buyWindow2");
		var audi = ShopTests.Cell(CarId.Audi, popup);
		audi.OnTap();
		popup.cashButton.SendMessage("OnClick");
		window.Buy();
		Assert.Equal(1, (int)model.Account.Gold);
		Assert.Equal(0, (int)model.Account.Cash);
		Assert.Null(model.Garage.GetCar(CarId.Audi));
	}

	// When the carrier billing answers a gold pack's code (only a test's call does here), the
	// pack's gold is added; the store purchase the answer also starts ends failed, and the money
	// waiter shows its error.
	[Fact]
	public void CarrierBillingAnswerAddsThePacksGold()
	{
		var model = StartGame(LoginAnswered);
		var waiter = new GameObject("moneyWaiter");
		waiter.SetActive(false);
		var wait = new GameObject("wait");
		var error = new GameObject("error");
		var moneyWaiter = waiter.AddComponent<MoneyWaiter>();
		typeof(MoneyWaiter).GetField("waitGO", BindingFlags.NonPublic | BindingFlags.Instance).SetValue(moneyWaiter, wait);
		typeof(MoneyWaiter).GetField("errorGO", BindingFlags.NonPublic | BindingFlags.Instance).SetValue(moneyWaiter, error);
		waiter.SetActive(true);
		Add<MoneyManager>("moneyManager");
		var pack = Add<AddCoinsTestButton>("usd10");
		EngineHost.Frame(0.1f);
		Assert.True(MoneyManager.Instance.Initialized);

		pack.OnBillingResult("002");

		Assert.Equal(PackId("usd10"), MoneyManager.Instance.currentPurchase);
		Assert.Equal(10 + 1500, (int)model.Account.Gold);
		Assert.True(error.activeSelf);
	}

	static MEDailyBonus DailyBonus()
	{
		var bonus = Add<MEDailyBonus>("dailyBonus");
		bonus.meWindow = Window("bonusWindow");
		bonus.grid = Add<Grid>("grid", bonus);
		bonus.buttonContainer = new GameObject("button");
		bonus.items = new[] { MEDailyBonus.Item.Type.Cash, MEDailyBonus.Item.Type.Gold }.Select(type => new MEDailyBonus.Item
		{
			type = type, fromValue = 100, toValue = 101, valueLabel = Add<UILabel>("value", bonus),
			icon = Add<UISprite>("icon", bonus), completed = Add<UITexture>("completed", bonus), locked = new GameObject("locked"),
		}).ToArray();
		return bonus;
	}

	// After the tutorial, the first start of a server date offers the day's bonus once; the
	// streak moves on when the server says the player came yesterday.
	[Fact]
	public void DailyBonusIsPaidOncePerServerDate()
	{
		var model = StartGame(LoginAnswered);
		model.isTutorialCompleted = true;
		Add<WindowsStack>("windowsStack");
		ServerActions.ServerActions.date = "2026-12-13";
		var bonus = DailyBonus();
		Frames(3.5f, null, 0.1f);
		Assert.True(bonus.buttonContainer.activeSelf);
		bonus.SendMessage("OnAward");
		bonus.SendMessage("OnAward");
		Assert.Equal(1100, (int)model.Account.Cash);

		bonus = DailyBonus();
		Frames(3.5f, null, 0.1f);
		Assert.False(bonus.buttonContainer.activeSelf);

		ServerActions.ServerActions.date = "2026-12-14";
		ServerActions.ServerActions.userWasYesterday = true;
		bonus = DailyBonus();
		Frames(3.5f, null, 0.1f);
		bonus.SendMessage("OnAward");
		Assert.Equal(1100, (int)model.Account.Cash);
		Assert.Equal(110, (int)model.Account.Gold);
	}

	// A skill is upgraded for its cost in skill points; without the points nothing changes.
	[Fact]
	public void SkillUpgradeSpendsSkillPoints()
	{
		var model = StartGame(LoginAnswered);
		var skills = Add<MESkills>("skills");
		skills.skillsInfo = ScriptableObject.CreateInstance<MESkillsInfo>();
		skills.skillsInfo.skills = new[] { new MESkillsInfo.SkillItem { skillId = MESkillsInfo.SkillId.Bump, steps = 10, minValue = 1f, maxValue = 2f } };
		var prefabs = new GameObject("prefabs");
		prefabs.SetActive(false);
		var source = Add<MESkillsUIItem>("skill", prefabs.transform);
		source.fillSprite = Add<UISprite>("fill", source);
		source.caption = Add<UILabel>("caption", source);
		source.text = Add<UILabel>("text", source);
		source.cost = Add<UILabel>("cost", source);
		source.buttonContainer = Add<UIAlpha>("button", source);
		source.panelContents = source.gameObject.AddComponent<UIDragPanelContents>();
		var list = Add<MESkillsUIList>("list");
		list.source = source;
		list.dragPanel = Add<WUIDraggablePanel>("drag", list);
		list.dragPanel.dragTransform = list.dragPanel.transform;
		list.dragPanel.panel = list.dragPanel.gameObject.AddComponent<UIPanel>();
		list.dragPanel.boundsSize = list.dragPanel.gameObject.AddComponent<WUISize>();
		list.grid = Add<Grid>("grid", list.dragPanel);
		EngineHost.Frame(0.1f);
		list.ShowWindow();
		var item = list.grid.GetComponentsInChildren<MESkillsUIItem>().Single();
		model.Account.AddSkillPoints(1);

		item.Upgrade();
		Assert.Equal(0, (int)model.Account.SkillPoints);
		Assert.Equal(1.1f, MESkills.GetValue(MESkillsInfo.SkillId.Bump), 3);
		Assert.Equal("2", item.cost.text);
		Assert.Equal(0.5f, item.buttonContainer.alpha);

		item.Upgrade();
		Assert.Equal(0, (int)model.Account.SkillPoints);
		Assert.Equal(1.1f, MESkills.GetValue(MESkillsInfo.SkillId.Bump), 3);
	}

	// Experience enough for the next level gives the level, 10 skill points, 10 gold and a
	// full tank.
	[Fact]
	public void LevelUpGivesSkillPointsGoldAndAFullTank()
	{
		var model = StartGame(LoginAnswered);
		model.gamedatas.FuelSet(3, DateTime.UtcNow);

		model.Account.AddExperience(model.Account.ExperienceCurrentLevelMax);

		Assert.Equal(2, (int)model.Account.Level);
		Assert.Equal(10, (int)model.Account.SkillPoints);
		Assert.Equal(20, (int)model.Account.Gold);
		Assert.Equal(10, (int)model.FuelCan.Fuel);
	}
}
