using System;
using System.Linq;
using DataModel;
using DataModel.DataSpace;
using UnityEngine;
using Xunit;
using static Game;

// Settings and catalogue: the new player's template and the settings load from Resources/Datas
// through the XML reader, and the shop's price lists answer from the settings and what the player owns.
public class SettingsTests
{
	class Owner : MonoBehaviour {}

	[Fact]
	public void TemplateLoadsTheNewPlayerAndTheSettings()
	{
		EngineHost.Reset();
		TestSetup.NewDevice();
		var profile = GameProfileFactory.Assets.LoadGameProfile("Datas/");
		var datas = profile.GameDatas;
		var settings = profile.GameSettings;

		Assert.Equal(new[] { 10, 1000, 1, 10, 10 }, new int[] { datas.Gold, datas.Cash, datas.Level, datas.Fuel, datas.Tankage });
		Assert.Equal(CarId.Golf, datas.CarParams.CurrentCar);
		var car = datas.CarParams.Cars.Single();
		Assert.True(car.IsPurchased(ColorId.Black) && car.IsPurchased(VinylId.None) && car.IsPurchased(DisksId.Default) && car.IsPurchased(NeonId.Default));
		Assert.Equal(new[] { SkinId.Default }, datas.PurchasedSkins);

		Assert.Equal("1", settings.Id);
		Assert.Equal(1200, (int)settings.FuelSettings.RespawnSeconds);
		Assert.Equal(200, settings.GoldPacks.Single(pack => pack.Id.EndsWith(".usd2")).Value);
		// Every car on sale has a class, every map its params, every colour a price.
		Assert.All(settings.CarPrices, price => settings.GetCarClass(price.CarId));
		Assert.Equal(Enum.GetValues(typeof(MapId)).Cast<MapId>().Where(id => id != MapId.NoMap), settings.MapParams.Select(map => map.MapId));
		ColorPrice colorPrice;
		Assert.All(Enum.GetValues(typeof(ColorId)).Cast<ColorId>(), id => Assert.True(settings.GetPrice(id, out colorPrice)));
		Assert.Equal(1, settings.MissionParams.MissionDatas.Count(mission => mission.Level == 1 && mission.Category == MissionCategory.KnockCar));
	}

	[Fact]
	public void PriceListsAnswerForOwnedAndNotOwnedItems()
	{
		EngineHost.Reset();
		TestSetup.NewDevice();
		PlayerPrefs.DeleteAll();
		var profile = GameProfileFactory.Assets.LoadGameProfile("Datas/");
		var model = DataModelFactory.Create(new GameObject("DataOwner").AddComponent<Owner>(), profile, false);
		var shop = model.CarShop;

		Assert.True(shop.CarsPriceList.IsPurchased(CarId.Golf));
		Assert.False(shop.CarsPriceList.IsPurchased(CarId.Z350));
		Assert.Equal(new[] { CarId.Golf }, shop.CarsPriceList.GetPrices(PurchaseFilter.Purchased).Keys);
		var notOwned = shop.CarsPriceList.GetPrices(PurchaseFilter.NonPurchased);
		Assert.Equal(profile.GameSettings.CarPrices.Length - 1, notOwned.Count);
		Assert.Equal(10000, (int)notOwned[CarId.Z350].Cash.Value);
		Price price;
		Assert.False(shop.CarsPriceList.GetPrice(CarId.LockedCar, out price));

		// Colours are owned per car: the Golf owns black, a car not owned owns none.
		Assert.Equal(new[] { ColorId.Black }, shop.ColorsPriceList.GetPrices(CarId.Golf, PurchaseFilter.Purchased).Keys);
		Assert.DoesNotContain(ColorId.Black, shop.ColorsPriceList.GetPrices(CarId.Golf, PurchaseFilter.NonPurchased).Keys);
		Assert.Empty(shop.ColorsPriceList.GetPrices(CarId.Z350, PurchaseFilter.Purchased));
		Assert.Equal(2000, (int)shop.ColorsPriceList.GetPrices(CarId.Z350, PurchaseFilter.All)[ColorId.Red].Cash.Value);

		Assert.True(shop.VinylsPriceList.GetPrice(VinylId.Anime, out price) && price.Gold.Value == 3);
		Assert.True(shop.DisksPriceList.GetPrice(DisksId.Disk1, out price) && price.Cash.Value == 2000);
		Assert.True(shop.NeonsPriceList.GetPrice(NeonId.Default, out price));

		Assert.Equal(new[] { SkinId.Default }, model.Garage.Skin.PriceList.GetPrices(PurchaseFilter.Purchased).Keys);
		Assert.Equal(new[] { SkinId.Skin1, SkinId.Skin2, SkinId.Skin3 }, model.Garage.Skin.PriceList.GetPrices(PurchaseFilter.NonPurchased).Keys);
	}

	// fps60Starter locks the protected values to the device: the skill points kept at boot read back
	// after a restart on the same device and as none under another device id.
	[Fact]
	public void LockedValuesReadBackOnlyOnTheirDevice()
	{
		EngineHost.Reset();
		TestSetup.NewDevice();
		PlayerPrefs.DeleteAll();
		BootGame().Account.AddSkillPoints(3);
		Assert.Equal(3, (int)Restart().Account.SkillPoints);
		TestSetup.NewDevice();
		Assert.Equal(0, (int)Restart().Account.SkillPoints);
	}

	// Options and Facebook login: the scene's sound manager plays the soundtrack, so music switched
	// off mutes it, and it stays muted at the next start; effects off at a start come back on at the
	// start-up volume; the saved Facebook id is there after a restart, and Logout clears it.
	[Fact]
	public void SoundSettingsAndTheFacebookIdAreKeptAcrossStarts()
	{
		TestSetup.NewDevice();
		var soundtrack = new GameObject("SoundManager").AddComponent<SoundManager>().gameObject.AddComponent<AudioSource>();
		Game.BootGame();
		ClickSwitch<MusicSwitcher>((item, switcher) => item.swithcer = switcher);
		ClickSwitch<FXSwitcher>((item, switcher) => item.swithcer = switcher);
		Assert.True(soundtrack.mute);
		SoundManager.GetInstance().Settings.FacebookId = "1000000001";

		Game.Restart();
		soundtrack = new GameObject("SoundManager").AddComponent<SoundManager>().gameObject.AddComponent<AudioSource>();
		new GameObject("sound").AddComponent<SoundManagerStartParams>();
		EngineHost.Frame(0.02f);
		Assert.True(soundtrack.mute);
		ClickSwitch<FXSwitcher>((item, switcher) => item.swithcer = switcher);
		Assert.True(SoundManager.GetInstance().enableSFX);
		Assert.Equal(0.4f, SoundManager.GetInstance().volumeSFX);
		Assert.Equal("1000000001", SoundManager.GetInstance().Settings.FacebookId);
		new GameObject("facebook").AddComponent<FacebookController>().Logout();
		Assert.Null(SoundManager.GetInstance().Settings.FacebookId);
	}

	// An options switch as the scene wires it (its UISwitcher set before it wakes), clicked once.
	static void ClickSwitch<T>(Action<T, UISwitcher> wire) where T : Component
	{
		var go = new GameObject(typeof(T).Name);
		go.SetActive(false);
		T item = go.AddComponent<T>();
		wire(item, go.AddComponent<UISwitcher>());
		go.SetActive(true);
		item.SendMessage("OnClick");
	}
}
