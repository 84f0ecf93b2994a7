/*
 * Tracks how long the player's car stays off the road and breaks the car once that time passes a
 * limit set by the current car's class. Update runs the off-road stretch: on its first frame it
 * spawns wheel dust and starts pulsing tweens, then it adds frame time to the Time property, whose
 * setter drives the slider fill. When Time exceeds the limit, a crash cinematic plays and then the
 * car crash. On return to the road, whole seconds off-road are logged and the tweens and dust are
 * stopped. Time drains after a cooldown delay, and two flame objects show how close it is to the
 * limit.
 */
using DataModel;
using DataModel.DataSpace;
using PathologicalGames;
using UnityEngine;

public class WheelBreaker : MonoBehaviour
{
	
	#region Customizing fields
	
	/// <summary>
	/// Update handles the off-road state only while this is true, and Start sets it.
	/// </summary>
	public static bool isActive = false;
			
	[SerializeField]
	private UISprite slider;
	private float time;
	/// <summary>
	/// The setter also sets the slider fill to time / timeToBreak_sum, so it must not run before
	/// Start has set the limit. For example, with a limit of 3.2, a Time of 1.6 gives a fill of
	/// 0.5.
	/// </summary>
	public float Time
	{
		get { return time; }
		set
		{
			time = value;
			slider.fillAmount = time / timeToBreak_sum;
		}
	}

	[SerializeField]
	private Animation sliderAnimation;
	
	public UIPanel redCorners;

	public GameObject firstFlame;
	public GameObject secondFlame;

	/// <summary>
	/// After Time was last raised, it waits this many seconds and then drains at cooldownSpeed per
	/// second. For example, 1.5 seconds of Time take 3 + 5 seconds to empty.
	/// </summary>
	private float cooldownDelay = 3.0f;
	private float cooldownSpeed = 0.3f;
	public float cooldownAlphaColor = 0.5f;
	/// <summary>
	/// This holds the level time at which Time was last raised while off-road.
	/// </summary>
	private float timeStamp;
	
	#endregion
	
	#region Vars & Properties
	
	/// <summary>
	/// This is assigned in Start, so Reset only works after some WheelBreaker has started.
	/// </summary>
	public static WheelBreaker instance { get; private set; }
	
	private CarClass carClass;
	private float timeToBreak_sum;
	/// <summary>
	/// This is true for the whole of an off-road stretch, so dust and tweens are set up once per
	/// stretch.
	/// </summary>
	private bool isTweening = false;
	public ME.Tweener tweener;
	
	public static void Reset()
	{
		instance.Start();
	}
		
	private PlayerCarManager carPlayer;
	/// <summary>
	/// Seconds off-road in the current stretch, used for mission time updates and logging.
	/// </summary>
	private float outsideFloatTime;
	private int fullTime;
	/// <summary>
	/// A one-second ticker that reports OffRoad once per full second off-road.
	/// </summary>
	private float outsideTimeSeconds = 0;
	private ParticleSystem dust;
	#endregion
	
	#region Unity's Lifecycle

	void Awake()
	{
		// The static event is unsubscribed in OnDestroy so it keeps no handler of a destroyed
		// object.
		CarController.OnCarCrash += OnCarCrash;
	}
	
	void OnDestroy()
	{
		CarController.OnCarCrash -= OnCarCrash;
	}

	void OnCarCrash()
	{
		MERegisterEventUI.SendFailure(MEMapInfo.Mission.Complexity.Task.Id.OffRoad);
	}
	
	private void Start()
	{
		instance = this;
		isActive = true;
		carClass = DataOwnerSample.DataModel.Garage.CurrentCar.Class;
		
		// The limit is the class value plus 0.2 seconds. For example, 3 gives 3.2. It must be set
		// before Time = 0, because the setter divides by it.
		timeToBreak_sum = carClass.WheelText + 0.2f;

		Time = 0;
		
		carPlayer = PlayerCarManager.GetInstance();

		outsideFloatTime = 0.0f;
		fullTime = 0;

		outsideTimeSeconds = 0;
	}
	
	private void LogTime()
	{
		// The value is truncated to whole seconds, so 2.7 seconds logs 2. fullTime grows even when
		// the managers are missing, and the mission gets the running total while the race gets
		// only this stretch.
		int eventTime = (int)outsideFloatTime;
		fullTime += eventTime;
		if (DataOwnerSample.DataModel.MissionManager == null || DataOwnerSample.DataModel.RaceManager.CurrentRace == null)
			return;
		
		DataOwnerSample.DataModel.MissionManager.RegisterEvent(MissionCategory.RoadSide, fullTime);
		DataOwnerSample.DataModel.RaceManager.CurrentRace.RegisterSideTime(eventTime);
	}

	private void Update()
	{
		// These early returns also skip the cooldown and the flame updates for the frame.
		if (!CarController.collisionDetection)
			return;
		if (CarController.GetInstance() == null)
			return;
		// IsOutside reports which side the car left by, and the crash cinematic uses it.
		bool isRight = false;
		
		if (isActive && CarController.GetInstance().IsOutside(out isRight))
		{
			if (!isTweening)
			{
				SpawnDust();
				
				// Earlier tweens tagged with this object are cleared first. Then the scale pulses
				// between 1 and 1.1 every 0.1 seconds, back and forth, without end.
				tweener.removeTweens(this);
				tweener.addTweenScale(transform, 0.1f, Vector3.one, Vector3.one * 1.1f)
						.reflect()
						.repeat()
						.tag(this);
				
				redCorners.gameObject.SetActive(true);
				// The corners fade 0 to 1 and back every 0.3 seconds, but alpha is only applied in
				// the last 3 seconds before the limit (for a limit of 3.2, once Time > 0.2).
				// Cancelling the tween hides them again.
				tweener.addTween<UIPanel>(redCorners, 0.3f, 0.0f, 1.0f).onUpdate((obj, value) =>
                {
					if (Time > timeToBreak_sum - 3.0f)
                        obj.alpha = value;
                }).onCancel(button =>
                {
                    redCorners.alpha = 0;
                    redCorners.gameObject.SetActive(false);
                	
				}).reflect().repeat().tag(this);
				isTweening = true;
				CarController.isOffRoad = true;
			}
			
			float delta = TimeController.deltaTime;
			outsideFloatTime += delta;
			if (!CarController.isOnTrampoline)
				MERegisterEventUI.UpdateTime(MEMapInfo.Mission.Complexity.Task.Id.PointsOffroad, outsideFloatTime);
			
			outsideTimeSeconds += delta;
			// Subtracting 1 keeps the overshoot, so 1.02 leaves 0.02 toward the next report.
			if (outsideTimeSeconds >= 1.0f)
			{
				outsideTimeSeconds -= 1;
				MEMissions.StartRegister (MEMapInfo.Mission.Complexity.Task.Id.OffRoad, 1);
			}
			
			// Time rises only up to the limit. Past it, the crash sequence starts and the method
			// returns before the cooldown and flame updates.
			if (Time <= timeToBreak_sum)
			{
				Time += delta;
				timeStamp = UnityEngine.Time.timeSinceLevelLoad;
			}
			else
			{
				Vector3 spot = PlayerCarManager.GetInstance().carAvatar.transform.position;
				shaker.ShowCrash(spot, isRight, false, 2f, delegate
				{
					CarController.GetInstance().Crash(null, 0f, delegate
					{
						// After the crash, the avatar is moved to 200 units along negative x from
						// this object's position over 1 second, then nitro is disabled, CrashEvent
						// is sent and the car is marked crashed.
						iTween.MoveTo(PlayerCarManager.GetInstance().carAvatar,
    					              iTween.Hash("position", transform.position - new Vector3(200, 0, 0),
   					              "time", 1,
   					              "easetype", iTween.EaseType.easeInExpo
   				               )
   						);
						
						PlayerCarManager playerManager = PlayerCarManager.GetInstance();
						playerManager.disableNitro(true);
						playerManager.CommonStateFsm.SendEvent("CrashEvent");
						playerManager.crashed = true;
					});
				});
				return;
			}
			if (sliderAnimation != null)
				sliderAnimation.enabled = true;
		}
		else
		{
			if (sliderAnimation != null)
				sliderAnimation.enabled = false;
			// Stretches shorter than one second are not logged.
			if (outsideFloatTime >= 1.0f)
				LogTime();
			
			// The nearest whole number of seconds is subtracted, so 2.3 leaves 0.3.
			outsideFloatTime -= Mathf.RoundToInt(outsideFloatTime);
			MEMissions.EndRegister(MEMapInfo.Mission.Complexity.Task.Id.OffRoad);
			
			if (isTweening)
			{
				tweener.removeTweens(this);
				DespawnDust();
			}
			isTweening = false;
			CarController.isOffRoad = false;
		}
		if (Time > 0)
		{
			// Cooldown starts only once cooldownDelay seconds have passed with no off-road
			// increase.
			if (timeStamp + cooldownDelay < UnityEngine.Time.timeSinceLevelLoad)
			{
				Time -= UnityEngine.Time.deltaTime * cooldownSpeed;
			}
		}
		
		// The first flame shows for Time in (limit/3, limit]. With a limit of 3.2, that is above
		// about 1.07.
		if (Time > timeToBreak_sum / 3.0f && Time <= timeToBreak_sum)
		{
			if (!firstFlame.activeSelf)
				firstFlame.SetActive(true);
		}
		else
		{
			if (firstFlame.activeSelf)
				firstFlame.SetActive(false);
		}
		
		// The second flame shows for Time in (0.75 × limit, limit], which is above 2.4 for a limit
		// of 3.2. Both flames turn off past the limit.
		if (Time > timeToBreak_sum*0.75f && Time <= timeToBreak_sum)
		{
			if (!secondFlame.activeSelf)
				secondFlame.SetActive(true);
		}
		else
		{
			if (secondFlame.activeSelf)
				secondFlame.SetActive(false);
		}
	}
	
	private void DespawnDust()
	{
		if (dust != null)
		{
			dust.Stop();
			// The particles are stopped, moved under the pool and given a Despawner, which returns
			// them to the VFX pool after their duration so that live particles can finish.
			dust.transform.parent = PoolManager.Pools["VFX"].transform;
			Despawner despawner = dust.gameObject.AddComponent<Despawner>();
			despawner.poolName = "VFX";
			despawner.time = dust.duration;
			despawner.needTrafficGeneratorEvent = false;
		}
	}
	
	private void SpawnDust()
	{
		// Without a VFX pool, no dust is spawned, and dust keeps its earlier value.
		if (!PoolManager.Pools.ContainsKey("VFX") || PoolManager.Pools["VFX"] == null)
			return;
		
		Transform part = PoolManager.Pools["VFX"].Spawn(carPlayer.wheelDustVFX.transform, Vector3.zero, Quaternion.identity);
		if (part == null)
			return;
		
		dust = part.GetComponent<ParticleSystem>();
		if (dust == null)
			return;
		
		dust.transform.parent = carPlayer.carAvatar.transform;
		// The dust is attached to the car avatar at its origin and turned 180 degrees around y.
		dust.transform.localEulerAngles = new Vector3(0, 180, 0);
		dust.transform.localPosition = Vector3.zero;
		dust.Play();
		dust.enableEmission = true;
	}
	
	#endregion
	
}
