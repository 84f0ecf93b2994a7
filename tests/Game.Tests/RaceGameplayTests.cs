using DataModel;
using DataModel.DataSpace;
using ME;
using PathologicalGames;
using UnityEngine;
using Xunit;
using static Game;

public class RaceGameplayTests
{
	// Prefabs live under an inactive holder, so only their copies run.
	static GameObject prefabs;

	static ParticleSystem Effect(string name)
	{
		var go = new GameObject(name);
		go.transform.parent = prefabs.transform;
		return go.AddComponent<ParticleSystem>();
	}

	// Cars drive along +x with their own z axis along the road (x lateral, 2 wide, 4.5 long).
	static GameObject Car(string name, Vector3 position)
	{
		var go = new GameObject(name);
		go.transform.position = position;
		go.transform.rotation = Quaternion.Euler(0f, 90f, 0f);
		go.AddComponent<MECollider>().size = new Vector3(2f, 1.5f, 4.5f);
		return go;
	}

	internal static LBMobBehaviour Traffic(float x, float z)
	{
		var go = Car("mob", new Vector3(x, 0f, z));
		var mob = go.AddComponent<LBMobBehaviour>();
		mob.isDestroyable = false;
		mob.meCollider = go.GetComponent<MECollider>();
		var detection = go.AddComponent<mobsCollisionDetection>();
		detection.mobBeh = mob;
		detection.meCollider = mob.meCollider;
		mob.collisionDetecton = detection;
		go.AddComponent<MobNearMiss>();
		return mob;
	}

	// The road scene: pools, traffic, camera rig, the touch slider and the player car prefab that
	// PlayerCarManager loads (PlayJobsTests race in it too).
	internal static void BuildRoadScene()
	{
		prefabs = new GameObject("prefabs");
		prefabs.SetActive(false);
		new GameObject("VFX").AddComponent<SpawnPool>();
		new GameObject("LBMobsPool").AddComponent<SpawnPool>();
		new GameObject("properties").AddComponent<GamePropertiesController>();
		new GameObject("combo").AddComponent<ComboManager>();
		var skills = new GameObject("skills").AddComponent<MESkills>();
		skills.skillsInfo = ScriptableObject.CreateInstance<MESkillsInfo>();
		skills.skillsInfo.skills = new MESkillsInfo.SkillItem[0];
		var nitroVfx = new GameObject("nitroVfx").AddComponent<MENitroVFX>();
		nitroVfx.red = Effect("red");
		nitroVfx.blue = Effect("blue");

		var rig = new GameObject("rig");
		var camera = new GameObject("camera");
		camera.SetActive(false);
		camera.tag = "MainCamera";
		camera.transform.parent = rig.transform;
		camera.AddComponent<Camera>();
		var shake = camera.AddComponent<shaker>();
		shake.indicator = new GameObject("indicator").transform;
		shake.tweener = camera.AddComponent<ME.Tweener>();
		camera.SetActive(true);

		var traffic = new GameObject("traffic");
		traffic.SetActive(false);
		var generator = traffic.AddComponent<LBTrafficGenerator>();
		generator.mobPoolName = generator.LKWmobPoolName = "LBMobsPool";
		traffic.SetActive(true);
		new GameObject("cops").AddComponent<CopCarSpawnController>().enabled = false;
		MEControlManager.touchPanel = new GameObject("slider").AddComponent<SliderCentric>();
		MEControlManager.touchPanel.drag = MEControlManager.touchPanel.gameObject.AddComponent<TBDrag>();
		SliderCentric.steerValue = SliderCentric.lastSteerValue = 0.5f;

		// The player car prefab, loaded by PlayerCarManager from its Resources path.
		ICar current = DataOwnerSample.DataModel.Garage.CurrentCar;
		var car = Car("car", Vector3.zero);
		car.transform.parent = prefabs.transform;
		var body = new GameObject("body");
		body.transform.parent = car.transform;
		body.AddComponent<MeshRenderer>().sharedMaterials = new[] { new Material("") { name = "body" } };
		var target = new GameObject("target");
		target.transform.parent = car.transform;
		new GameObject("mirrorLeftMuzzle").transform.parent = car.transform;
		new GameObject("mirrorRightMuzzle").transform.parent = car.transform;
		var follow = car.AddComponent<SmoothFollow>();
		follow.carBody = body;
		follow.carMain = body;
		follow.frontWheels = new GameObject[0];
		follow.target = target.transform;
		var controller = car.AddComponent<CarController>();
		controller.carCollider = car.GetComponent<MECollider>();
		controller.smoothFollow = follow;
		controller.carSideCollisionDetection = car.AddComponent<sideCollisionDetection>();
		controller.NitroVFX = Effect("nitro");
		controller.NitroVFX.transform.parent = car.transform;
		EngineHost.ResourceObjects[CarClientOptions.GetResourceLODPath(current.CarId)] = car;
		EngineHost.ResourceObjects["CarpaintMaterials/" + current.ColorId.ToString().ToLower()] = new Material("");

		var manager = new GameObject("player");
		manager.AddComponent<PlayMakerFSM>();
		var player = manager.AddComponent<PlayerCarManager>();
		player.mirrorBreakFX = Effect("mirrorBreak");
		player.hitSparksVFX = Effect("sparks");
		player.bumpSSVFX = Effect("bump");
		player.mirrorSSVFX = Effect("mirror");
		player.nearMissSSVFX = Effect("nearMiss");
		player.doubleBumpSSVFX = Effect("doubleBump");
		player.expolosionsVFX = new System.Collections.Generic.List<ParticleSystem> { Effect("explosion") };

		var popup = new GameObject("continuePopup");
		var window = popup.AddComponent<MEContinueRace>();
		window.continueButtonFree = new GameObject("free");
		window.continueButtonGold = new GameObject("gold");
		window.cancelButton = new GameObject("cancel");
		window.goldPriceLabel = new GameObject("price").AddComponent<UILabel>();
		window.noMoneyWindow = new GameObject("noMoney");
		DataOwnerSample.Instance.continueRacePopup = new DataOwnerSample.Popup { go = popup };
	}

	// A race on Map1 with the player car, traffic and a cop: a near miss and a knock from the side
	// earn the race points and cash; the cop ramming the car ends in the continue offer, and a
	// continue bought for gold brings the car back.
	[Fact]
	public void NearMissAndAccidentPayTheRaceAndACopCrashOffersToContinue()
	{
		EngineHost.Reset();
		PlayerPrefs.DeleteAll();
		TestSetup.NewDevice();
		IDataModel model = BootGame();
		Assert.NotNull(model);
		IRace race;
		Assert.Equal(PurchaseResult.Success, model.RaceManager.StartRace(MapId.Map1, RaceMode.Standart, model.Garage.CurrentCar, out race));
		BuildRoadScene();
		MEContinueRace offered = null;
		System.Action<MEContinueRace> onShow = w => offered = w;
		MEContinueRace.OnShow += onShow;
		try
		{
			Frames(0.1f);
			Assert.NotNull(CarController.GetInstance());

			// A car passes 1.5 units beside the player.
			int earned = race.Cash + race.RaitingPoints;
			Traffic(20f, -3.5f);
			Frames(1.6f);
			Assert.True(race.Cash + race.RaitingPoints > earned);

			// The player steers right into a car alongside.
			int cash = race.Cash;
			LBMobBehaviour knocked = Traffic(12f, -2.4f);
			Frames(1f, () => knocked.transform.position.x < 2f);
			SliderCentric.steerValue = 0.6f;
			Frames(1f, () => knocked.isTouched);
			Assert.True(knocked.isTouched);
			Assert.True(race.Cash > cash);

			// Back to the centre, then a cop comes from behind.
			SliderCentric.steerValue = 0.5f;
			Frames(1f);
			var copPrefab = Car("cop", Vector3.zero);
			copPrefab.transform.parent = prefabs.transform;
			var copAI = copPrefab.AddComponent<CopAI>();
			copAI.follower = copPrefab.AddComponent<CopSmoothFollow>();
			copAI.meCollider = copPrefab.GetComponent<MECollider>();
			Transform cop = PoolManager.Pools["LBMobsPool"].Spawn(copPrefab.transform, new Vector3(-30f, 0f, 0f), copPrefab.transform.rotation);
			cop.GetComponent<CopAI>().Init(10f, 1f);
			Frames(5f, () => CarController.isCrashing);
			Assert.True(CarController.isCrashing);
			Frames(2f, () => offered != null);
			Assert.NotNull(offered);
			Assert.NotNull(CarController.continuation);

			// A new profile's car has no bonus life: the continue is bought for gold.
			int gold = DataOwnerSample.DataModel.Account.Gold;
			Assert.True(offered.continueButtonGold.activeSelf);
			UIEventListener.Get(offered.continueButtonGold).onClick(offered.continueButtonGold);
			Assert.True(DataOwnerSample.DataModel.Account.Gold < gold);
			Frames(2f, () => !CarController.isCrashing);
			Assert.False(CarController.isCrashing);
			Assert.Equal(1, CarController.times);
			Assert.Equal(0f, CarController.GetInstance().transform.position.z);
		}
		finally
		{
			MEContinueRace.OnShow -= onShow;
		}
	}
}
