/*
 * Spawns the player's car model under this object, paints it, and tracks distance, race time and
 * nitro while a race runs. Awake reads the shared data model and calls setup, which instantiates
 * the car and wires its controller and camera target. For the default vinyl the car is painted at
 * once; otherwise painting waits for a vinyl asset download to finish. AssetInfoOnDownloadCallback
 * then sets the body materials and hands the car to the PlayMaker FSM. Update advances distance,
 * timers and mission counters each frame while the race is live. enableNitro and disableNitro flip
 * the turbo flag that GetDistance reads, and tween the traffic speed offset and camera rig.
 */
using System;
using System.Linq;
using System.Collections.Generic;
using UnityEngine;

using ME;
using TeamUtility.IO;
using AssetBundles;

using DataModel;
using DataModel.DataSpace;

using ME.Triggers;

using Cool;


public class PlayerCarManager : MonoBehaviourExt
{
	/// <summary>
	/// Filled lazily by GetInstance with the first PlayerCarManager found in the scene.
	/// </summary>
	static PlayerCarManager instance;
	public GameObject motionBlur;
	public GameObject carAvatar;

	IRaceManager _raceManager;

	Transform carAvatarTransform;

	/// <summary>
	/// Caches carAvatar.transform on the first read after SetupCar has assigned carAvatar; it
	/// returns null before that.
	/// </summary>
	public Transform CarTransform
	{
		get 
		{ 
			if (carAvatarTransform == null && carAvatar != null)
			{
				carAvatarTransform = carAvatar.transform;
			}
			return carAvatarTransform; 
		}
	}


	public bool gameIsPaused;

	[HideInInspector]
	public GameObject leftMirrorObject;
	[HideInInspector]
	public GameObject rightMirrorObject;


	public ParticleSystem mirrorBreakFX;
	public ParticleSystem hitSparksVFX;
	public ParticleSystem LoopSparksVFX;
	public AudioSource LoopSparksSFX;
	public ParticleSystem wheelDustVFX;
	public ParticleSystem nearMissSSVFX;
	public ParticleSystem bumpSSVFX;
	public ParticleSystem doubleBumpSSVFX;
	public ParticleSystem mirrorSSVFX;
	
	public List<ParticleSystem> expolosionsVFX;
	
	IDataModel _dataModel;
	
	/// <summary>
	/// Starts as a no-op delegate so it can be invoked without a null check; OnDestroy swaps in a
	/// fresh no-op, dropping every subscriber.
	/// </summary>
	public static Action<LBMobBehaviour> OnNearMiss = (LBMobBehaviour a) => {};
	
	public bool turbo = false;

	// FSM
	Transform cameraTransform;
	/// <summary>
	/// Start position of the camera rig, captured in Awake; nitro tweens the rig away from it and
	/// back to it.
	/// </summary>
	Vector3 cameraInitPosition;
	/// <summary>
	/// Lazily fetches the PlayMakerFSM on this GameObject; it receives the car in "controllableCar"
	/// and the NitroOn/NitroOff events.
	/// </summary>
	public PlayMakerFSM CommonStateFsm
	{
		get
		{
			if(commonStateFsm == null)
			{
				commonStateFsm = GetComponent<PlayMakerFSM>();
			}
			return commonStateFsm;
		}
	}
	PlayMakerFSM commonStateFsm;
	
	float timer;
	/// <summary>
	/// Collects frame time so the race distance is written only about every 0.1 s.
	/// </summary>
	float distance_timer;
	float PlayerDistance;
	/// <summary>
	/// Nitro seconds carried across activations; only whole seconds are logged, and ResetNitroTime
	/// keeps the fraction.
	/// </summary>
	float nitroTime;
	/// <summary>
	/// Counts toward the next whole second reported to the Nitro mission.
	/// </summary>
	float nitroTimeSeconds;

	public bool crashed;


	ME.MECollider mecollider;

	public AudioClip[] nitroSFX_sequence;

	public static PlayerCarManager GetInstance()
	{
		if(instance == null)
			instance = FindObjectOfType<PlayerCarManager>();
		return instance;
	}


	/// <summary>
	/// Builds garage info for a leaderboard entry and queues it on the traffic generator. Any unset
	/// car, color or vinyl gets a random pick. Random.Range with int bounds excludes the upper
	/// bound, so every index stays in range.
	/// </summary>
	public static void PreGenerateCar(MELeaderInfo result)
	{
		CarId[] possible_cars = new CarId[]
		{
			CarId.Bmw_6,
			CarId.Camaro,
			CarId.Corvette_C6,
			CarId.Dodge_Challenger,
			CarId.Dodge_Viper_SRT,
			CarId.Kenigsegg,
			CarId.Nissan_350Z,
			CarId.Nissan_GTR,
			CarId.Pagani_Huayra,
			CarId.Subaru_STI,
			CarId.Toyota_Supra,
			CarId.VW_Golf,
			CarId.Bmw_Z4
		};

		ColorId[] possible_color_ids = Enum.GetValues(typeof(ColorId)).Cast<ColorId>().ToArray();
		VinylId[] possible_vinyl_ids = Enum.GetValues(typeof(VinylId)).Cast<VinylId>().ToArray(); 

		CarId carId = result.currentCarId == CarId.None ? possible_cars[UnityEngine.Random.Range (0, possible_cars.Length)] : result.currentCarId;
		// The pick runs over every enum value, so a random color or vinyl can itself be Default.
		ColorId colorId = result.currentCarColorId == ColorId.Default ? possible_color_ids[UnityEngine.Random.Range (0, possible_color_ids.Length)] : result.currentCarColorId;
		VinylId vinylId = result.currentCarVinylId == VinylId.Default ? possible_vinyl_ids[UnityEngine.Random.Range (0, possible_vinyl_ids.Length)] : result.currentCarVinylId;

		FriendGarageInfo fInfo = new FriendGarageInfo();
		fInfo.CurrentCarId = carId;
		fInfo.ColorId = colorId;
		fInfo.DisksId = DisksId.Default;
		fInfo.VinylId = vinylId;
		fInfo.FacebookId = result.facebookId;
		fInfo.points = result.points;
		// Facebook leaderboards show the Facebook name; other types use the nickname.
		fInfo.username = StartRaceTrackOnClick.raceToStartLBType == MELeaderboardController.Type.Facebook ? result.facebookName : result.nickName;
		fInfo.texture = result.icon;
		
		LBTrafficGenerator.Instance.PreAddFriendToQueue(fInfo);
	}
	
	public static void GenerateCar(MELeaderInfo result)
	{
		// Only the entry's points are passed here, unlike PreGenerateCar, which sends the full
		// garage info.
		LBTrafficGenerator.Instance.AddFriendToQueue(result.points);
	}


	public float borderDistance = 16f;
	public float borderBreakerSize = 4f;
	void Awake()
	{
		// Without a data model or race manager, Awake stops before spawning a car, so _raceManager
		// stays null and Update does nothing.
		if (DataOwnerSample.DataModel == null || DataOwnerSample.DataModel.RaceManager == null)
			return;

		// The main camera's parent is the rig that nitro moves.
		cameraTransform = Camera.main.transform.parent;
		cameraInitPosition = cameraTransform.position;
		
		_raceManager = DataOwnerSample.DataModel.RaceManager;

		shaker.ChangeFieldOfView(DataOwnerSample.DataModel.Garage.CurrentCar.Class.Speed);
		
		nitroTime = 0f;
		nitroTimeSeconds = 0f;

		setup();
		
		// Removed again in OnDisable; a crash reports failure of the PointsNitro task.
		CarController.OnCarCrash += OnCarCrash;
	}

	void Start()
	{
	}

	void OnCarCrash()
	{
		MERegisterEventUI.SendFailure(MEMapInfo.Mission.Complexity.Task.Id.PointsNitro);
	}

	void OnDisable()
	{
		CarController.OnCarCrash -= OnCarCrash;
	}

	public override void OnDestroy()
	{
		OnNearMiss = (LBMobBehaviour a) => {};
	}

	/// <summary>
	/// Runnable from the inspector context menu. The car is spawned before the race check, so a
	/// missing race only logs an exception.
	/// </summary>
	[ContextMenu("spawn car")]
	public void setup()
	{
		SetupCar();
		
		if (_raceManager.CurrentRace == null)
		{
			Debug.LogException(new Exception("No race started"));
		}
	}

	/// <summary>
	/// Loads the car's LOD prefab from Resources, parents it here and copies the border settings
	/// into its CarController. It also finds the mirrors by object name and points the camera
	/// shaker at the car. The vinyl stays hidden until a texture is applied.
	/// </summary>
	public void SetupCar()
	{
		if(_dataModel == null)
			_dataModel = DataOwnerSample.DataModel;

		CarId carId = _dataModel.Garage.CurrentCar.CarId;

		string path = CarClientOptions.GetResourceLODPath(carId);
		carAvatar = Instantiate(Resources.Load(path)) as GameObject;
		carAvatar.transform.parent = transform;

		CarController cc = carAvatar.GetComponent<CarController>();

		if(cc.vinylObject != null)
			cc.vinylObject.SetActive(false);
		
		cc.borderDistance = borderDistance;
		cc.borderBreakerSize = borderBreakerSize;

		mecollider = carAvatar.GetComponent<MECollider>();

		
		leftMirrorObject = GameObject.Find("mirrorLeftMuzzle");
		rightMirrorObject = GameObject.Find("mirrorRightMuzzle");

		Camera.main.GetComponent<shaker>().target = carAvatar.transform;

		ICar currentCar = _dataModel.Garage.CurrentCar;
		VinylId vinylId = currentCar.VinylId;

		string vn = vinylId.ToString().ToLower();

		if (vinylId == VinylId.Default)
		{
			if(cc.vinylObject != null)
				cc.vinylObject.SetActive(false);
			// Default vinyl needs no download, so the body is painted at once with a null texture.
			AssetInfoOnDownloadCallback(null);
			return;
		}
		
		AssetInfo vinyAssetInfo = new AssetInfo(
				CarClientOptions.GetVinilResourcePath(vinylId),
				vn,
				1) ;


		// Declared as null first so the lambda can refer to itself and unsubscribe after its first
		// call.
		Action<UnityEngine.Object> CallbackListener = null;
		CallbackListener = obj =>
		{
			AssetInfoOnDownloadCallback(obj);
			vinyAssetInfo.DownloadCallback -= CallbackListener;
		};

		vinyAssetInfo.DownloadCallback += CallbackListener;
		AssetBundleManager.Instance.AddToDownload( vinyAssetInfo );


	}

	public ME.MECollider GetCollider()
	{
		return mecollider;
	}

	/// <summary>
	/// Materials are applied at most twice: the count goes 2 → 1 → 0, and any later call only logs
	/// the object.
	/// </summary>
	int textureCallCount = 2;
	void AssetInfoOnDownloadCallback(UnityEngine.Object obj)
	{
		if(textureCallCount == 0)
		{
			Debug.Log(obj);
			return;
		}
		textureCallCount--;

		// A null or non-texture object leaves the vinyl hidden but still paints the body.
		Texture assetPreview = obj as Texture;

		Renderer renderer = carAvatar.GetComponent<SmoothFollow>().carBody.renderer;
		var cc = carAvatar.GetComponent<CarController>();

		if (cc.vinylObject != null && assetPreview != null)
		{
			cc.vinylObject.renderer.material.mainTexture = assetPreview;
			cc.vinylObject.SetActive(true);
		}
		
		// Takes the first shared material whose name contains "body"; editing shared materials
		// affects every renderer using them.
		Material B = renderer.sharedMaterials.FirstOrDefault(mat=>mat.name.ToLower().Contains("body"));
		B.mainTexture = cc.diffuseTexture;

		string cn = _dataModel.Garage.CurrentCar.ColorId.ToString().ToLower();


		// The paint material is found by the lowercased color id name, and its _RaceColor becomes
		// the body's _Color.
		var CC = Resources.Load("CarpaintMaterials/" + cn) as Material;

		B.SetColor("_Color", CC.GetVector("_RaceColor"));
		if (CC.HasProperty("_Reflection_pow"))
		{
			//reflection mod
			float refl = CC.GetFloat("_Reflection_pow");
			// Reflection snaps to two levels: 0.7 becomes 0.3 and 0.2 becomes 0.05. Paints whose
			// name contains "absmet" are then overridden to -0.25.
			refl = refl < 0.5f ? 0.05f : 0.3f;
			B.SetFloat("_Reflection_pow", refl);
			
			if (CC.name.ToLower().Contains("absmet"))
			{
				B.SetFloat("_Reflection_pow", -0.25f);
			}
		}
		

		// Adds every body material to vectorSet's list when that instance exists.
		foreach (var mat in renderer.sharedMaterials)
		{
			if ((bool)vectorSet.instance)
			{
				vectorSet.instance.mats.Add(mat);
			}
		}
		CommonStateFsm.FsmVariables.GetFsmGameObject("controllableCar").Value = carAvatar;
	}


	float GetDistance()
	{
		float dt = TimeController.deltaTime;
		// Multiplying by 1000/3600 turns km/h into m/s. For example, 180 gives 50, turbo adds 30%
		// for 65, and the result is scaled by frame time.
		float current_speed =  DataOwnerSample.DataModel.Garage.CurrentCar.Class.SpeedText*1000/3600f;
		float current_speedMod = 0f;
		if (turbo)
		{
			current_speedMod = current_speed*0.3f;
		}
		float current_speedSum = current_speed + current_speedMod;
		return current_speedSum * dt;
	}


	void Update()
	{
		if (_raceManager == null || 
		    crashed ||
		    _raceManager.CurrentRace == null || 
		    _raceManager.CurrentRace.Status == RaceStatus.Finished	|| 
		    _raceManager.CurrentRace.Status == RaceStatus.Disposed	||
		    _raceManager.CurrentRace.Paused)
		{
			return;
		}
		
		float dt = TimeController.deltaTime;

		// While crashing, distance stops growing but race time keeps counting.
		if (!CarController.isCrashing)
		{
			PlayerDistance += GetDistance();

			MEMissions.StartRegisterAbsolute(MEMapInfo.Mission.Complexity.Task.Id.Distance, Mathf.RoundToInt(PlayerDistance));
		}
		
		distance_timer += dt;
		// Resetting to zero rather than subtracting drops the leftover time past 0.1 s.
		if (distance_timer >= 0.1f)
		{
			distance_timer = 0f;
			if (_raceManager.CurrentRace != null)
			{
				_raceManager.CurrentRace.Distance = PlayerDistance;
			}
		}

		if (turbo && !CarController.isCrashing)
		{
			nitroTime += dt;
			MERegisterEventUI.UpdateTime(MEMapInfo.Mission.Complexity.Task.Id.PointsNitro, nitroTime);
			nitroTimeSeconds += dt;
			if (nitroTimeSeconds >= 1f)
			{
				// Subtracting keeps the overshoot (1.02 → 0.02), so each full second of nitro adds
				// one Nitro mission tick.
				nitroTimeSeconds -= 1f;
				MEMissions.StartRegister(MEMapInfo.Mission.Complexity.Task.Id.Nitro, 1);
			}
		}
		
		timer += dt;
		if (_raceManager.CurrentRace != null)
		{
			_raceManager.CurrentRace.SetAllTime(timer);	
		}
	}

	/// <summary>
	/// Returns false while crashing. Otherwise it tweens the speed offset up to playerCarSpeed over
	/// 1.5 s. It also pulls the camera 5 units back along its forward from the start position.
	/// </summary>
	public bool enableNitro()
	{
		if (CarController.isCrashing)
		{
			return false;
		}

		turbo = true;

		CommonStateFsm.SendEvent("NitroOn");
		
		if (motionBlur != null)
		{
			motionBlur.SetActive(true);
		}

		SetupTweeners(1.5f, LBTrafficGenerator.Instance.playerCarSpeedOffset, LBTrafficGenerator.Instance.playerCarSpeed, 1.5f, cameraTransform.position, cameraInitPosition + (cameraTransform.forward * -5f));

		CarController.GetInstance().NitroVFX.gameObject.SetActive(true);
		
		MENitroVFX.SetActive();
		
		return true;
	}

	void ResetNitroTime()
	{
		// Keeps only the fraction: 3.7 becomes 0.7, which carries into the next activation.
		nitroTime -= (int)nitroTime;
	}


	void LogNitroTime()
	{
		if ( DataOwnerSample.DataModel.RaceManager.CurrentRace == null )
		{
			return;
		}
		// Truncates to whole seconds (3.7 → 3) for the mission manager and the race record.
		int nitroTimeInt = (int)nitroTime;

		DataOwnerSample.DataModel.MissionManager.RegisterEvent( MissionCategory.Nitro, nitroTimeInt );
		DataOwnerSample.DataModel.RaceManager.CurrentRace.RegisterNitroActivation( nitroTimeInt );
	}

	/// <summary>
	/// Logging runs before ResetNitroTime so the whole seconds are reported first. With tweenValues
	/// false, the offset and camera snap back instantly.
	/// </summary>
	public void disableNitro(bool tweenValues = true)
	{
		MEMissions.EndRegister(MEMapInfo.Mission.Complexity.Task.Id.Nitro);

		if (motionBlur != null)
		{
			motionBlur.SetActive(false);
		}
		
		LogNitroTime();
		
		ResetNitroTime();
		
		turbo = false;

		CommonStateFsm.SendEvent("NitroOff");
		if (tweenValues)
		{
			SetupTweeners(2.5f, LBTrafficGenerator.Instance.playerCarSpeedOffset, 0f, 1.5f, cameraTransform.position, cameraInitPosition);
		}
		else
		{
			LBTrafficGenerator.Instance.playerCarSpeedOffset = 0f;
			cameraTransform.position = cameraInitPosition;
		}

		CarController.GetInstance().NitroVFX.gameObject.SetActive(false);

		MENitroVFX.SetInactive();
	}

	void SetupTweeners(float speedTweenDuration, float fromSpeedOffset, float toSpeedOffset, float cameraTweenDuration, Vector3 fromCamera, Vector3 toCamera)
	{
		// Earlier tweens tagged with this manager are removed, so new tweens start from the values
		// passed in.
		TweenerGlobal.instance.removeTweens(this);
		
		TweenerGlobal.instance
			.addTween(this, speedTweenDuration, fromSpeedOffset, toSpeedOffset)
			.ease(Ease.OutSine)
			.onUpdate((PlayerCarManager self, float value) => 
			          {
				LBTrafficGenerator.Instance.playerCarSpeedOffset = value;
			} )
			.tag(this);
		
		TweenerGlobal.instance
			.addTween(cameraTransform, cameraTweenDuration, fromCamera, toCamera)
			.ease(Ease.OutSine)
			.tag(this);
	}
}
