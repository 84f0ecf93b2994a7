/*
 * Spawns police road blocks from a pool at this object's position, on a repeating interval, once
 * the race's pursuit level equals the configured spawn level. While a block exists, Update
 * measures the player's x distance to it, slows time near it on the tutorial map, detects the
 * player passing it when the distance changes sign, keeps the block's speed at zero and makes
 * traffic mobs touching it take a strong hit. OnMobDespawn clears this state when the pooled block
 * is despawned.
 */
using System.Collections;
using System.Linq;
using DataModel;
using DataModel.DataSpace;
using ME;
using PathologicalGames;
using System;
using UnityEngine;

public class CopsRoadBlockController : MonoBehaviour
{
	private const string copPoolName = "LBMobsPool";

	public static Action<GameObject> OnPass = a => { };

	public static CopsRoadBlockController instance { get; private set; }

	public GameObject roadBlockPrefab;

	public float slowMoRecoverScale = 4f;
	public float slowMoDistanceThreshold = 5f;
	public float slowMoTimeScale = 0.7f;
	public bool isActive = true;

	private GamePropertiesController.RoadBlockProperties properties;
	private IRace race;
	
	private Transform spawnedRoadBlock;

	public MECollider[] roadBlockColliders = new MECollider[0];

	private LBMobBehaviour behaviour;

	/// <summary>
	/// -1 assumes the player starts behind the block (player x less than block x); a flip to +1
	/// counts as a pass.
	/// </summary>
	private float oldDistanceSign = -1f;

	private void Awake()
	{
		instance = this;
	}

	void Start()
	{
		properties = GamePropertiesController.instance.roadBlockProperties;
	}

	void OnEnable()
	{
		race = DataOwnerSample.DataModel.RaceManager.CurrentRace;
		race.PursuitLevelChangedEvent += OnPursuitLevelChange;
		LBMobBehaviour.OnDespawn += OnMobDespawn;
	}

	void OnDisable()
	{
		// Race is set only in OnEnable, so a null race means nothing was subscribed.
		if (race == null) return;
		race.PursuitLevelChangedEvent -= OnPursuitLevelChange;
		LBMobBehaviour.OnDespawn -= OnMobDespawn;
	}

	void OnMobDespawn(LBMobBehaviour mobBehaviour)
	{
		// Ignores despawns of mobs other than the current road block.
		if (mobBehaviour.transform != spawnedRoadBlock)
			return;

		roadBlockColliders = new MECollider[0];
		spawnedRoadBlock = null;
		oldDistanceSign = -1f;
		CopStarsViewController.instance.ReleaseCop();
	}

	private void OnPursuitLevelChange(int currentLevel)
	{
		if (currentLevel == properties.spawnLevel)
		{
			StartCoroutine(Spawn());
		}
	}

	void Update()
	{
		if (spawnedRoadBlock == null || TimeController.timeScale <= 0f)
			return;

		var distance = PlayerCarManager.GetInstance().transform.position.x -
		               spawnedRoadBlock.position.x;

		// Distance past the block is scaled up so time recovers faster. With threshold 5 and scale
		// 4, 2 units ahead gives 8/5, clamped to 1, so t = 1 and time is normal; 2 units behind
		// gives sin(0.2π) ≈ 0.588, and the time scale lerps to about 0.876.
		var scaledDistance = distance < 0f ? Mathf.Abs(distance) : Mathf.Abs(distance) * slowMoRecoverScale;

		var t = Mathf.Sin(
			Mathf.Clamp(scaledDistance / slowMoDistanceThreshold, 0f, 1f) *
			0.5f * Mathf.PI);

		// Mathf.Sign returns 1 for zero, so touching the block's x counts as having passed it.
		var distanceSign = Mathf.Sign(distance);

		if (distanceSign != oldDistanceSign)
		{
			OnPass(spawnedRoadBlock.gameObject);
			ComboManager.Instance.KnockCar(DataOwnerSample.DataModel.RaceManager.CurrentRace, Opponent.Police);
			UICopRecordController.instance.Hide();
		}
		oldDistanceSign = distanceSign;

		var time = Mathf.Lerp(slowMoTimeScale, 1f, t);
		// The slow-motion time scale is applied only on the tutorial map.
		if (MEMissions.mapInfo.mapId == MapId.Tutorial) TimeController.timeScale = time;
		behaviour.speed = 0;
		CheckCollision();
	}

	void CheckCollision()
	{

		foreach (var mob in LBTrafficGenerator.Instance.GetActiveMobs())
		{
			// Any one of the block's child colliders is enough.
			if (roadBlockColliders.Any(roadBlockCollider => 
				mob.meCollider != null && mob.meCollider.Intersects(roadBlockCollider)))
			{
				// Random side for the hit; the break limits it to one mob per frame.
				mob.collisionDetecton.StrongMobHit(2, Mathf.Sign(UnityEngine.Random.Range(-1f, 1f)));
				break;
			}
		}
	}

	IEnumerator Spawn()
	{
		while (true)
		{
			if (isActive) 
				SpawnRoadBlock();
			// Each spawn replaces the tracked block, so only the newest one is checked.
			yield return new WaitForSeconds(properties.spawnInterval);
		}
	}

	private void SpawnRoadBlock()
	{
		spawnedRoadBlock = PoolManager.Pools[copPoolName].Spawn(roadBlockPrefab.transform, transform.position, Quaternion.AngleAxis(-90, Vector3.up));

		behaviour = spawnedRoadBlock.GetComponent<LBMobBehaviour>();
		roadBlockColliders = spawnedRoadBlock.GetComponentsInChildren<MECollider>();
		UICopRecordController.instance.Show();
		CopStarsViewController.instance.SpawnCop();
	}
}
