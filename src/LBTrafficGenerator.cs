/*
 * Spawns and recycles road traffic at a set of spawn points, driving spawn spacing, car speed and
 * turn probability from animation curves over a timed session. Awake fixes the random seed, picks
 * the curves and session length (from campaign settings when those are active), caches pool prefab
 * names and computes the time-scaling coefficients that Update later divides by. Each Update,
 * while isActive, asks every spawn point whether to spawn and then chooses between a queued friend
 * car, a truck or an ordinary car. Friend cars are built ahead by PreAddFriendToQueue, queued by
 * AddFriendToQueue and turned into a bot by CreateFriend; DespawnMob returns pooled cars and
 * destroys bots.
 */
using DataModel.DataSpace;
using PathologicalGames;
using System;
using System.Collections.Generic;
using UnityEngine;
using Random = UnityEngine.Random;

public class LBTrafficGenerator : MonoBehaviourExt
{
    /// <summary>
    /// Awake assigns this only when it is still null, so the first generator to wake keeps it and
    /// later ones leave it unchanged.
    /// </summary>
    public static LBTrafficGenerator Instance;
    
    /// <summary>
    /// While this is false, Update neither spawns nor advances the session timer.
    /// </summary>
    public bool isActive;

    #region Properties
    /// <summary>
    /// Gap passed to SpawnPoint.ShouldSpawn; Update overwrites it every frame from DensityCurve,
    /// clamped to 150..600.
    /// </summary>
    public float spawnNewMobDistance = 50f;
    public float despawnDistance = 500f;
    public float horizontalOffset = 5f;
    /// <summary>
    /// Awake overwrites this with the seed actually used, so the inspector value has no effect on
    /// spawning.
    /// </summary>
    public int seed = 256;
    public float playerCarSpeed = 70f;
    /// <summary>
    /// Truck spacing limits, counted in ordinary cars since the last truck: above LKW_orderMin a
    /// truck becomes a coin flip, and at LKW_orderMax it is forced.
    /// </summary>
    public int LKW_orderMin = 5;
    public int LKW_orderMax = 15;
    public AnimationCurve DensityCurve = new AnimationCurve(new Keyframe[2]); 
    public AnimationCurve SpeedCurve = new AnimationCurve(new Keyframe[2]);
    public AnimationCurve TurnCurve = new AnimationCurve(new Keyframe[2]);
    /// <summary>
    /// Update writes this from TurnCurve every active frame, so the default of 100 only holds
    /// before the first one.
    /// </summary>
    [HideInInspector]
    public float turnProbability = 100;
    public float sessionLength = 180;
    #endregion
    
    public SpawnPoint[] spawnPoints;
    public string mobPoolName;
    public string LKWmobPoolName;
    public Transform trafficParentObject;
    List<Transform> spawnedMobs;
    int lastSpawnedPoint = 0;
    public float playerCarSpeedOffset = 0;
    public GameObject backCopPrefab;
    public GameObject friendPrefab;
    readonly Queue<FriendPoolInfo> friends = new Queue<FriendPoolInfo>();
    /// <summary>
    /// Pre-built friend cars keyed by their points value, with one entry per points value;
    /// PreAddFriendToQueue fills it and AddFriendToQueue looks entries up.
    /// </summary>
    readonly Dictionary<int, FriendPoolInfo> friendsObjects = new Dictionary<int, FriendPoolInfo>();
    /// <summary>
    /// Counts ordinary cars spawned since the last truck; SpawnOrdinaryCar increments it and
    /// SpawnLKW resets it to 0.
    /// </summary>
    int LKW_order = 0;
    public float timeLoopDistance = 60f;

    SpawnPool mobPool;
    string[] mobPoolNames;
    SpawnPool LKWmobPool;
    string[] LKWmobPoolNames;
    /// <summary>
    /// Friend bot currently on the road; while it is non-null, SpawnRandom spawns no further
    /// friend.
    /// </summary>
    public LBBotBehaviour botInScene;

    float timer;

    public float currentCarSpeed { get { return playerCarSpeed + playerCarSpeedOffset; } }

    [SerializeField] 
    private List<LBMobBehaviour> activeBots;

    /// <summary>
    /// Session seconds per curve time unit; Update divides timer by these to map the session onto
    /// each curve's keys.
    /// </summary>
    private float densityCoeff;
    private float speedCoeff;
    private float turnCoeff;

    private void Awake()
    {
        timer = 0;
        // Seeds Unity's generator with a value from 0 to 1023, because the int overload of Range
        // excludes 1024.
        Random.seed = UnityEngine.Random.Range(0, 1024);

        if (Instance == null)
            Instance = this;

        seed = Random.seed;

        if (MEMissions.type == MEMissions.Type.Campaign && MEMissions.currentComplexity.trafficSettings.isActive)
        {
            DensityCurve = MEMissions.currentComplexity.trafficSettings.GetDensityCurve();
            SpeedCurve = MEMissions.currentComplexity.trafficSettings.GetSpeedCurve();
            TurnCurve = MEMissions.currentComplexity.trafficSettings.GetTurnCurve();
            sessionLength = MEMissions.currentComplexity.trafficSettings.GetSessionLength();
        }

        // Prefab names are copied into arrays so spawns can pick one by random index.
        mobPool = PoolManager.Pools[mobPoolName];
        mobPoolNames = new string[mobPool.prefabs.Keys.Count];
        mobPool.prefabs.Keys.CopyTo(mobPoolNames, 0);

        LKWmobPool = PoolManager.Pools[LKWmobPoolName];
        LKWmobPoolNames = new string[LKWmobPool.prefabs.Keys.Count];
        LKWmobPool.prefabs.Keys.CopyTo(LKWmobPoolNames, 0);

        spawnedMobs = new List<Transform>(100);

        playerCarSpeedOffset = 0;

        // Each coefficient is sessionLength divided by the time of the curve's last key. Example:
        // sessionLength 180 and a last key at 1 give 180, so at timer 90 the curve is read at 0.5,
        // and the last key is reached when the session ends.
        float timeStamp = DensityCurve.keys[DensityCurve.keys.Length - 1].time;
        densityCoeff = sessionLength/timeStamp;
        timeStamp = SpeedCurve.keys[SpeedCurve.keys.Length - 1].time;
        speedCoeff = sessionLength/timeStamp;
        timeStamp = TurnCurve.keys[TurnCurve.keys.Length - 1].time;
        turnCoeff = sessionLength/timeStamp;
    }

    private void Start()
    {
        // Without a data model the method returns before activeBots is created.
        if (DataOwnerSample.DataModel == null)
            return;

        activeBots = new List<LBMobBehaviour>();

        var raceManager = DataOwnerSample.DataModel.RaceManager;
        var curRace = raceManager.CurrentRace;
        if (curRace == null || curRace.Status != DataModel.DataSpace.RaceStatus.Started)
            return;
    }

    /// <summary>
    /// Adding random cars to to road
    /// </summary>
	private void Update ()
    {
        if (!isActive)
            return;

        foreach (var point in spawnPoints)
        {
            // A point with no last spawned mob always spawns; otherwise the point decides from the
            // current spawn gap.
            if (!point.lastSpawnedMob || point.ShouldSpawn(spawnNewMobDistance))
            {
                // About one spawn in ten first calls GiveChanceMob on the point.
                var chanceRand = Random.Range(0f, 1f) >= 0.9f;
                if (chanceRand)
                    point.GiveChanceMob();
                SpawnRandom(point);
            }
        }

        timer += Time.deltaTime;
        // A density of 0..1 maps to a gap of 600 down to 150: 0 gives 600, 0.5 gives 600 - 225 =
        // 375, and 1 gives 150. The clamp holds curve values outside 0..1 to that range.
        float evalSpawnDst = DensityCurve.Evaluate(timer/densityCoeff)*450;
        float spawnDst = 600 - evalSpawnDst;
        spawnNewMobDistance = Mathf.Clamp(spawnDst, 150f, 600f);
        playerCarSpeed = SpeedCurve.Evaluate(timer/speedCoeff);
        turnProbability = TurnCurve.Evaluate(timer/turnCoeff);
    }

    /// <summary>
    /// Scans every spawn point for the one nearest a world position; ties keep the earlier point,
    /// and an empty array returns null.
    /// </summary>
    public SpawnPoint GetClosestSpawnPoint(Vector3 point)
    {
        float shortestDistance = Single.MaxValue;
        SpawnPoint closest = null;

        foreach (var spawnPoint in spawnPoints)
        {
            float distance = Vector3.Distance(point, spawnPoint.transform.position);
            if (distance < shortestDistance)
            {
                shortestDistance = distance;
                closest = spawnPoint;
            }
        }

        return closest;
    }

    public void DespawnPassedMobs()
    {
        // Passes a fixed -15 to every point, not the despawnDistance field.
        float despawnDistance = -15f;
        foreach (var point in spawnPoints)
        {
            point.DespawnPassedMobs(despawnDistance);
        }
    }

    public void DespawnMob(LBMobBehaviour mob)
    {
        // Friend bots and mobs without an owning point are destroyed outright instead of returned
        // to a pool.
        if (mob is LBBotBehaviour || mob.myPoint == null)
        {
            Destroy(mob.gameObject);
            return;
        }

        // The mob is detached from its point, then its transform goes back to the pool named by
        // its own poolName, it is dropped from the tracking list and the bot registry, and
        // OnDespawn listeners are notified last.
        mob.myPoint.RemoveExistingCar(mob);

        PoolManager.Pools[mob.poolName].Despawn(mob.transform);
        spawnedMobs.Remove(mob.transform);
        
        UnregisterBot(mob);

        if(LBMobBehaviour.OnDespawn != null)
            LBMobBehaviour.OnDespawn(mob);
    }

    private void SpawnRandom(SpawnPoint spawnPoint)
    {
        // Friends take priority: a queued friend spawns when no friend bot is present and the
        // point allows friends. The nitro and car id outputs are discarded.
        if (friends.Count > 0 && botInScene == null && spawnPoint.spawnFriends)
        {
            CarId id;
            GameObject friendNitro;
            CreateFriend(friends.Dequeue(), out friendNitro, out id, spawnPoint);
            return;
        }
        
        // With LKW_orderMin 5 and LKW_orderMax 15, a point that allows trucks spawns only ordinary
        // cars until six have been spawned, then a truck at even odds, and always a truck once the
        // count reaches 15.
        if (spawnPoint.spawnTrucks && LKW_order > LKW_orderMin)
        {
            if (LKW_order >= LKW_orderMax)
            {
                SpawnLKW(spawnPoint);
                return;
            }

            // Random.Range with ints returns 0 to 9, so 5 of the 10 outcomes pick a truck.
            var random = (Random.Range(0, 10) >= 5);
            if (random)
                SpawnLKW(spawnPoint);
            else
                SpawnOrdinaryCar(spawnPoint);
        }
        else
        {
            SpawnOrdinaryCar(spawnPoint);
        }
    }

    /// <summary>
    /// Trucks are placed with no horizontal offset. A given prefab is looked up by name in the
    /// truck pool, otherwise a random one is used, and either way the truck counter restarts.
    /// </summary>
    public void SpawnLKW(SpawnPoint point, GameObject prefab = null)
    {
        if (prefab == null)
        {
            var randomMob = Random.Range(0, LKWmobPoolNames.Length);
            point.SpawnMob(LKWmobPool, LKWmobPoolNames[randomMob], 0f);
        }
        else
        {
            point.SpawnMob(LKWmobPool, prefab.name, 0f);
        }
        
        LKW_order = 0;

    }

    public void SpawnOrdinaryCar(SpawnPoint point)
    {
        var randomMob = Random.Range(0, mobPoolNames.Length);
        point.SpawnMob(mobPool, mobPoolNames[randomMob], horizontalOffset);
        LKW_order++;

    }

    /// <summary>
    /// Spawns a named car from the ordinary pool with no offset and leaves the truck counter
    /// unchanged.
    /// </summary>
    public void SpawnCar(SpawnPoint point, GameObject prefab)
    {
        point.SpawnMob(mobPool, prefab.name, 0f);
    }

    /// <summary>
    /// Builds the friend's car once, hidden; a points value already stored is ignored, so another
    /// friend with the same points is never built.
    /// </summary>
    public void PreAddFriendToQueue(FriendGarageInfo friend)
    {
        if (friendsObjects.ContainsKey(friend.points))
            return;

        var car = CarInitializer.InitializeRoadCar(friend.CurrentCarId, friend.ColorId, friend.VinylId, friend.DisksId);
        car.SetActive(false);
       
        var info = new FriendPoolInfo();
        info.car = car;
        info.info = friend;

        friendsObjects.Add(friend.points, info);
    }

    /// <summary>
    /// Unknown points are ignored.
    /// </summary>
    public void AddFriendToQueue(int points)
    {
        FriendPoolInfo info;
        if (friendsObjects.TryGetValue(points, out info))
            friends.Enqueue(info);
    }

    /// <summary>
    /// Activates the pre-built car and strips the collider from its main body, moving the body to
    /// the FriendCar layer. It then moves the body under a new friendPrefab instance with a 180
    /// degree yaw, hands the follow target to that instance's SmoothFollowBot, destroys the rest of
    /// the original car, and makes the result the scene's friend bot.
    /// </summary>
    private GameObject CreateFriend(FriendPoolInfo friend, out GameObject nitro, out CarId carId, SpawnPoint point)
    {
        var car = friend.car;
        car.SetActive(true);
        var settings = car.GetComponent<CarViewSettings>();
        nitro = settings.nitro;
        carId = settings.car;

        var smoothFollow = car.GetComponent<SmoothFollow>();
        Destroy(smoothFollow.carMain.collider);
        var carMainTransform = smoothFollow.carMain.transform;
        ApplicationUtils.ChangeLayersRecursively(carMainTransform, "FriendCar");

        var newFriend = Instantiate(friendPrefab) as GameObject;

        carMainTransform.parent = newFriend.transform;
        carMainTransform.localPosition = Vector3.zero;
        carMainTransform.localRotation = Quaternion.Euler(0f, 180f, 0f);
        smoothFollow.target.parent = newFriend.transform;
        smoothFollow.target.parent.localPosition = Vector3.zero;

        var follow = newFriend.GetComponent<SmoothFollowBot>();
        follow.target = smoothFollow.target;
        // Detaching the target to the scene root stops it moving with the friend's transform.
        follow.target.parent = null;
        follow.carBody = smoothFollow.carBody;
        follow.carMain = smoothFollow.carMain;
        follow.frontWheels = smoothFollow.frontWheels;

        Destroy(car);
        var script = smoothFollow.GetComponent<sideCollisionDetection>();
        if (script != null)
            Destroy(script);

        var bot = newFriend.GetComponent<LBBotBehaviour>();
        botInScene = bot;
        bot.target = follow.target;
        // The friend starts 20 below the current player speed, for example 50 when playerCarSpeed
        // is 70.
        bot.speed = Instance.playerCarSpeed - 20f;
        newFriend.name = "FriendCar" + friend.info.FacebookId;

		var texture = newFriend.GetComponent<FBTexture>();
		// A cached picture is applied directly; otherwise one is downloaded by the friend's id.
		if (friend.info.texture != null)
		{
			texture.texture.mainTexture = friend.info.texture;
		}
		else
		{
			texture.DownloadTexture(friend.info.FacebookId);
		}

        newFriend.transform.position = point.transform.position;
        newFriend.transform.rotation = point.transform.rotation;
        // Once this is set, Update's null check sees a mob at this point, so the next spawn there
        // goes through ShouldSpawn.
        point.lastSpawnedMob = bot;

        var controller = newFriend.GetComponent<FriendLinker>();
        controller.points.text = friend.info.points.ToString();
        controller.username.text = friend.info.username.ToString();

        return newFriend;
    }

    public void RegisterBot(LBMobBehaviour bot)
    {
        activeBots.Add(bot);
    }

    public void UnregisterBot(LBMobBehaviour bot)
    {
        activeBots.Remove(bot);
    }

    /// <summary>
    /// Returns the registry list itself, not a copy, so callers see and can change its live
    /// contents.
    /// </summary>
    public List<LBMobBehaviour> GetActiveMobs()
    {
        return activeBots;
    }

    public class FriendPoolInfo
    {
        public GameObject car;
        public FriendGarageInfo info;
    }

}
