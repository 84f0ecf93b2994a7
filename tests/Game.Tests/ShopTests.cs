/*
 * The tests assemble the shop and garage scenes from bare GameObjects. Showroom registers paint
 * materials and one shared car prefab in EngineHost.ResourceObjects and places a CarLoader podium,
 * and Popup and Cell build a buy window and a car cell. Each test starts the game with StartGame
 * from the statically imported Game class, steps a frame so the new components wake and start, and
 * then taps cells or sends OnClick to buttons. It then checks the account, the garage and which UI
 * objects ended up active.
 */
using System;
using CustomDataTypes;
using DataModel;
using DataModel.DataSpace;
using UnityEngine;
using Xunit;
using static Game;

// The car shop and the garage as their scenes drive them: a car bought through its cell, a colour
// bought and put on through its cell, the offer car gate, and purchases that never pay.
// The template profile (src/Resources/Datas): 10 gold, 1000 cash, the Golf (black).
public class ShopTests : IDisposable
{
	/// <summary>
	/// xUnit makes a new instance for every test, so this runs before each one: a fresh device id,
	/// a reset world and empty prefs.
	/// </summary>
	public ShopTests()
	{
		TestSetup.NewDevice();
		EngineHost.Reset();
		PlayerPrefs.DeleteAll();
		// Both static last-clicked cells are cleared so a cell destroyed by an earlier test is not
		// still taken as the current selection.
		CarCell.lastClickedCell = null;
		BaseCell.lastClickedCell = null;
	}

	/// <summary>
	/// Runs after every test; besides resetting the world it removes the UNITY_DEVICE_ID variable
	/// that NewDevice set.
	/// </summary>
	public void Dispose()
	{
		EngineHost.Reset();
		Environment.SetEnvironmentVariable("UNITY_DEVICE_ID", null);
	}

	// The paints under Resources/CarpaintMaterials (garage) and .../Shop (showroom), each with its own
	// main colour, one car model for the cars shown, with its body, ground plane and shop logo, and
	// the podium; a turning podium (MenuJobsTests) sinks and turns to change the car.
	internal static CarLoader Showroom(CarLoader.ShowroomType room, bool turning = false)
	{
		// Each ColorId gets a material named by its lower-case name, with red channel (byte)id /
		// 32, so a test can tell which paint is on from mainColor alone; an id whose byte value is
		// 8 gets red 0.25.
		foreach (ColorId id in Enum.GetValues(typeof(ColorId)))
		{
			var paint = new Material(new Shader()) { name = id.ToString().ToLower() };
			paint.SetVector("_Color", new Vector4((byte)id / 32f, 0f, 0f, 1f));
			// The same material object is stored under both the garage and the showroom path.
			EngineHost.ResourceObjects["CarpaintMaterials/" + paint.name] = paint;
			EngineHost.ResourceObjects["CarpaintMaterials/Shop/" + paint.name] = paint;
		}
		var prefabs = new GameObject("prefabs");
		// The template car hangs under an inactive parent so its own components never wake in the
		// scene; only what the loader makes from it does.
		prefabs.SetActive(false);
		var manager = Add<MaterialManager>("car", prefabs.transform);
		manager.bodyObject = manager.gameObject;
		manager.bodyObject.AddComponent<MeshRenderer>().sharedMaterials = new[] { new Material(new Shader()) { name = "body" } };
		manager.goundAO_plane = Add<MeshRenderer>("ground", manager);
		manager.goundAO_plane.sharedMaterial = new Material(new Shader());
		// The showroom default is named "red", which is why a car bought in the shop comes out as
		// ColorId.Red.
		manager.defaultShopMaterial = new Material(new Shader()) { name = "red" };
		manager.gameObject.AddComponent<WheelChanger>();
		manager.gameObject.AddComponent<CarProperties>();
		// All four cars resolve to the one prefab, so any of them can be shown.
		foreach (CarId id in new[] { CarId.Golf, CarId.Z350, CarId.Audi, CarId.Dolorean })
			EngineHost.ResourceObjects[CarClientOptions.GetResourcePath(id)] = manager.gameObject;
		var go = new GameObject("podium");
		// The podium stays inactive until TypeOfRoom and the turning parts are set, so CarLoader
		// wakes with them already in place.
		go.SetActive(false);
		var loader = go.AddComponent<CarLoader>();
		loader.TypeOfRoom = room;
		if (turning)
		{
			loader.podiumCircle = new GameObject("circle").transform;
			loader.hologramm = new Material(new Shader());
		}
		go.SetActive(true);
		return loader;
	}

	/// <summary>
	/// A buy button with its currency and a price label whose text the tests read back.
	/// </summary>
	static ButtonBuyItem Button(string name, Currency currency, Component parent)
	{
		var button = Add<ButtonBuyItem>(name, parent);
		button.currency = currency;
		button.pricelabel = Add<UILabel>("price", button);
		return button;
	}

	/// <summary>
	/// Fills the buy window's references with fresh objects; the cash and free buttons both use
	/// Currency.Cash, and the gold and unlock-now buttons use Currency.Gold.
	/// </summary>
	internal static PopupBuyWindow Popup(string name)
	{
		var popup = Add<PopupBuyWindow>(name);
		popup.content = new GameObject("content");
		popup.locked = new GameObject("locked");
		popup.bought = new GameObject("bought");
		popup.brandLabel = Add<UILabel>("brand", popup);
		popup.boughtLabel = Add<UILabel>("boughtLabel", popup);
		popup.buyLabel = Add<UILabel>("buyLabel", popup);
		popup.buyLabel.gameObject.AddComponent<UILocalize>();
		popup.backPlane = Add<UISprite>("backPlane", popup);
		popup.cashButton = Button("cash", Currency.Cash, popup);
		popup.freeButton = Button("free", Currency.Cash, popup);
		popup.goldButton = Button("gold", Currency.Gold, popup);
		popup.unlockNowButton = Button("unlockNow", Currency.Gold, popup);
		return popup;
	}

	/// <summary>
	/// A car cell with its buy popup and an optional install popup; purchasedContainer is what a
	/// purchase is expected to activate.
	/// </summary>
	internal static CarCell Cell(CarId carId, PopupBuyWindow popup, PopupBuyWindow installPopup = null)
	{
		var cell = Add<CarCell>(carId.ToString());
		cell.carId = carId;
		cell.popup = popup;
		cell.installPopup = installPopup;
		cell.backround = Add<UISprite>("background", cell);
		cell.purchasedContainer = new GameObject("purchased");
		return cell;
	}

	[Fact]
	public void ACarBoughtForCashThroughItsCellBecomesTheCurrentCar()
	{
		// Cash becomes 1000 + 10000 = 11000, and the Z350's 10000 price leaves 1000 after the
		// purchase.
		var model = StartGame();
		model.Account.AddCash(10000);
		Showroom(CarLoader.ShowroomType.SHOP);
		var popup = Popup("buyWindow");
		var cell = Cell(CarId.Z350, popup);
		// One frame so the loader, popup and cell finish their start-up before the tap.
		EngineHost.Frame(0.1f);

		cell.OnTap();
		Assert.Equal(CarId.Z350, model.Garage.CurrentVisibleCarId);
		Assert.True(popup.cashButton.gameObject.activeSelf);
		Assert.Equal("10 000", popup.cashButton.pricelabel.text);
		Assert.Equal("10", popup.goldButton.pricelabel.text);
		// Paying by cash must leave gold at the template's 10; the gold price shown is only a
		// label.
		popup.cashButton.SendMessage("OnClick");

		Assert.Equal(1000, (int)model.Account.Cash);
		Assert.Equal(10, (int)model.Account.Gold);
		Assert.Equal(CarId.Z350, model.Garage.CurrentCar.CarId);
		// Bought in the showroom's paint (the model's default shop material).
		Assert.Equal(ColorId.Red, model.Garage.CurrentCar.ColorId);
		Assert.True(popup.bought.activeSelf);
		Assert.False(popup.content.activeSelf);
		Assert.True(cell.purchasedContainer.activeSelf);
	}

	[Fact]
	public void ACarThePlayerCannotPayForIsNotBought()
	{
		var model = StartGame();
		Showroom(CarLoader.ShowroomType.SHOP);
		var popup = Popup("buyWindow");
		var cell = Cell(CarId.Audi, popup);
		// The no-money popup starts inactive, so finding it active afterwards shows the grid
		// reacted to the failed payment.
		var noMoney = new GameObject("noMoney");
		noMoney.SetActive(false);
		Add<CarGridManager>("grid").noMoneyPopup = noMoney;
		EngineHost.Frame(0.1f);

		cell.OnTap();
		// With the template's 10 gold the Audi is not paid for: no car is added, the Golf stays
		// current and gold is unchanged.
		popup.goldButton.SendMessage("OnClick");

		Assert.Null(model.Garage.GetCar(CarId.Audi));
		Assert.Equal(CarId.Golf, model.Garage.CurrentCar.CarId);
		Assert.Equal(10, (int)model.Account.Gold);
		Assert.True(noMoney.activeSelf);
	}

	[Fact]
	public void AColourBoughtThroughItsCellIsPutOnTheGarageCar()
	{
		var model = StartGame();
		// Cash becomes 1000 + 1000 = 2000, exactly the red paint's price, so the purchase leaves
		// 0.
		model.Account.AddCash(1000);
		Showroom(CarLoader.ShowroomType.GARAGE);
		Add<GUI_ButtonBackGarageLogic>("back");
		var dragPanel = DragPanel("drag");
		var popup = Popup("buyWindow");
		var installPopup = Popup("installWindow");
		var cell = Add<ColorCell>("red", dragPanel);
		cell.colorId = ColorId.Red;
		cell.popup = popup;
		cell.installPopup = installPopup;
		cell.tap = cell.gameObject.AddComponent<TBTap>();
		cell.backround = Add<UISprite>("background", cell);
		cell.brandName = Add<UILabel>("brand", cell);
		cell.purchasedContainer = new GameObject("purchased");
		EngineHost.Frame(0.1f);

		// The garage car wears the current car's saved colour.
		var manager = CarLoader.current.GetComponent<MaterialManager>();
		// Before any purchase the garage car carries black, the Golf's template colour, in the
		// encoding Showroom gave each paint.
		Assert.Equal((Color)new Vector4((byte)ColorId.Black / 32f, 0f, 0f, 1f), manager.mainColor);

		// Init ties the cell to its drag panel before the tap is raised on it.
		cell.Init(dragPanel);
		cell.tap.RaiseTap(0, Vector2.zero, 1);
		Assert.True(popup.gameObject.activeSelf);
		Assert.Equal("2 000", popup.cashButton.pricelabel.text);
		popup.cashButton.SendMessage("OnClick");

		Assert.Equal(0, (int)model.Account.Cash);
		Assert.Equal(ColorId.Red, model.Garage.CurrentCar.ColorId);
		Assert.True(model.Garage.CurrentCar.IsPurchased(ColorId.Red));
		Assert.True(cell.purchasedContainer.activeSelf);
		// After the purchase the install popup opens without a cash button, since the colour is
		// already owned.
		Assert.True(installPopup.gameObject.activeSelf);
		Assert.False(installPopup.cashButton.gameObject.activeSelf);
		// The frames that follow let the garage car take the new paint before mainColor is
		// checked.
		Frames(2f, null, 0.1f);
		Assert.Equal((Color)new Vector4((byte)ColorId.Red / 32f, 0f, 0f, 1f), manager.mainColor);
	}

	[Fact]
	public void AnOfferCarIsFreeOnlyOnceItsOfferIsCompleted()
	{
		// The offers an earlier start downloaded; the game reads them back from the cache when it starts.
		Offers.SaveToCache("{\"android\":[{\"index\":7,\"car\":\"Dolorean\",\"text\":\"Install to drive free\",\"link\":\"http://127.0.0.1/offer\",\"package\":\"org.example.game\"}]}");
		// StartGame comes after SaveToCache so the start-up reads the cached offer back.
		var model = StartGame();
		EngineHost.Frame(0.1f);
		Assert.Single(DataOwnerSample.Instance.offers);
		Showroom(CarLoader.ShowroomType.SHOP);
		var window = Add<MEMissionsWindow>("offerCompleted");
		var offerUI = Add<OfferUI>("offerUI", window);
		offerUI.item = Add<OffersUIItem>("item", offerUI);
		offerUI.item.dialogCaption = Add<UILabel>("caption", offerUI.item);
		offerUI.item.text = Add<UILabel>("text", offerUI.item);
		offerUI.item.button = Add<UILabel>("button", offerUI.item);
		offerUI.item.texture = Add<UITexture>("texture", offerUI.item);
		offerUI.item.buttonContainer = new GameObject("buttonContainer");
		offerUI.item.buttonContainer.SetActive(false);
		// The offer windows are handed to DataOwnerSample.Instance; the free-button click is
		// expected to land the offer in this offerUI.
		DataOwnerSample.Instance.popupOfferCompleted = window;
		DataOwnerSample.Instance.popupOfferUI = offerUI;
		var popup = Popup("buyWindow");
		var cell = Cell(CarId.Dolorean, popup);
		EngineHost.Frame(0.1f);

		// Only the Dolorean has an offer (index 7); a car with none answers -1.
		Assert.Equal(7, Offers.GetOfferIndexByCar(CarId.Dolorean));
		Assert.Equal(-1, Offers.GetOfferIndexByCar(CarId.Audi));
		cell.OnTap();
		// An offer car shows the free button in place of the cash price.
		Assert.True(popup.freeButton.gameObject.activeSelf);
		Assert.False(popup.cashButton.gameObject.activeSelf);
		popup.freeButton.SendMessage("OnClick");

		// The promoted app is not installed here: the offer is shown, nothing is granted.
		Assert.Same(DataOwnerSample.Instance.offers[0], offerUI.currentOffer);
		EngineHost.Frame(0.1f);
		Assert.Equal("Install to drive free", offerUI.item.text.text);
		Assert.True(offerUI.item.buttonContainer.activeSelf);
		// Clicking the offer item opens the offer's link, but the offer stays unpurchased and no
		// car or gold is granted.
		offerUI.item.SendMessage("OnClick");
		Assert.Contains("http://127.0.0.1/offer", EngineHost.OpenedUrls);
		Assert.False(Offers.IsPurchased(7));
		Assert.Null(model.Garage.GetCar(CarId.Dolorean));
		Assert.Equal(10, (int)model.Account.Gold);
	}

	[Fact]
	public void ActivationBuyPaysNothing()
	{
		var model = StartGame();
		// The paywall object starts inactive, so its being active afterwards shows it was opened.
		var paywall = new GameObject("FuFeiJiSuo");
		paywall.SetActive(false);
		Add<jihuofufei>("paywall").aa = paywall;
		Add<JiHuo>("jihuo");
		var activation = Add<AddCoinsTestButton>("usd100");
		// The button is given the item id that PackId makes for the usd100 pack.
		activation.inappItemID = PackId("usd100");
		EngineHost.Frame(0.1f);

		activation.SendMessage("OnClick");
		Frames(1f, null, 0.1f);

		// After the click and a second of frames, nothing marks activation: no saved key, the
		// static flag is false, gold is 10 and no Bmw_Z4 is owned.
		Assert.False(PlayerPrefs.HasKey("FuFeiScreess"));
		Assert.False(JiHuo.jihuo);
		Assert.True(paywall.activeSelf);
		Assert.Equal(10, (int)model.Account.Gold);
		Assert.Null(model.Garage.GetCar(CarId.Bmw_Z4));
		// No receipt passes without the app's public key.
		Assert.False(InAppChecker.IsValid("{\"productId\":\"" + PackId("usd2") + "\"}", Convert.ToBase64String(new byte[256])));
	}

	// The carrier's "004" message (the paid full version, sent by native code) activates the game and
	// gifts the BMW Z4 in the colour the code names; a second one finds the car owned, and the profile
	// stays whole after a restart.
	[Fact]
	public void CarrierActivationGiftsTheZ4InDeepBlueOnce()
	{
		var model = StartGame();
		var cell = Add<CarCell>("cell");
		// The first "004" adds the Bmw_Z4 in Deep_blue.
		cell.OnBillingResult("004");
		Assert.Equal(ColorId.Deep_blue, model.Garage.GetCar(CarId.Bmw_Z4).ColorId);

		// The second "004" finds the car owned and adds nothing, so after the restart only two
		// cars exist: the Golf and the Z4.
		cell.OnBillingResult("004");
		Assert.True(JiHuo.jihuo);
		Assert.Equal(1, PlayerPrefs.GetInt("FuFeiScreess"));
		model = Restart();
		Assert.Equal(2, model.Garage.Cars.Count);
		Assert.NotEmpty(model.CarShop.CarsPriceList.GetPrices(PurchaseFilter.All));
	}

	// Jobs 11 and 12 on the debug screen: a neon on the Tune screen's Neons tab, a garage skin in its
	// dialog; short of gold nothing is bought, and what is bought is still owned after a restart.
	[Fact]
	public void NeonsAndGarageSkinsAreBoughtAndKept()
	{
		var model = StartGame();
		// Gold becomes 10 - 8 = 2, one short of the 3-gold neon, and cash becomes 1000 + 2000 =
		// 3000.
		model.Account.AddGold(-8);
		model.Account.AddCash(2000);
		Add<DataModelSample>("sample");
		EngineHost.Frame(0.1f);
		foreach (var screen in new[] { "Cancel", "Garage...", "Tune...", "Neons", "gold:3" })
			Tap(screen);
		Assert.Equal(NeonId.Default, model.Garage.CurrentCar.NeonId);
		Assert.Equal(2, (int)model.Account.Gold);

		// With 3 gold, gold:3 buys Neon1 and leaves 0; cash:3000 then buys Neon2 and leaves 0
		// cash.
		model.Account.AddGold(1);
		Tap("gold:3");
		Assert.Equal(NeonId.Neon1, model.Garage.CurrentCar.NeonId);
		Tap("cash:3000");
		Assert.Equal(NeonId.Neon2, model.Garage.CurrentCar.NeonId);
		Assert.Equal(new[] { 0, 0 }, new int[] { model.Account.Gold, model.Account.Cash });

		const string skin1 = "Purchase\nskin: Skin1 \n price: 5 gold(s)";
		// Skin1 costs 5 gold and none is left, so this tap buys nothing; after 5 more gold the
		// purchase succeeds, and tapping Skin1 makes it current.
		foreach (var screen in new[] { "Cancel", "Ok", "Garage skin...", skin1 })
			Tap(screen);
		Assert.Equal(new[] { SkinId.Default }, model.Garage.Skin.GetSkins(true));
		model.Account.AddGold(5);
		Tap(skin1);
		Tap("Skin1");
		// Buying an owned skin again reports AlreadyPurchased and takes no gold.
		Assert.Equal(PurchaseResult.AlreadyPurchased, model.Garage.Skin.PurchaseSkin(SkinId.Skin1));
		Assert.Equal(0, (int)model.Account.Gold);

		model = Restart();
		Assert.Equal(new[] { NeonId.Default, NeonId.Neon1, NeonId.Neon2 }, model.Garage.CurrentCar.GetNeons(true));
		Assert.Equal(NeonId.Neon2, model.Garage.CurrentCar.NeonId);
		Assert.Equal(new[] { SkinId.Default, SkinId.Skin1 }, model.Garage.Skin.GetSkins(true));
		Assert.Equal(SkinId.Skin1, model.Garage.Skin.Current);
	}

	/// <summary>
	/// Clicks the element with this text, then steps a frame so the next screen is built before the
	/// next tap.
	/// </summary>
	static void Tap(string text)
	{
		EngineHost.Click(text);
		EngineHost.Frame(0.1f);
	}
}
