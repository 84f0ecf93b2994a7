/*
 * A traffic lane origin that spawns pooled mob cars and friend cars and keeps track of the mobs it
 * spawned. A traffic generator is expected to ask ShouldSpawn and then call SpawnMob or
 * SpawnFriend, and to remove mobs by x position through DespawnPassedMobs. Each spawned mob
 * records this point and takes lineSpeed as its speed. Friend cars get their collider removed,
 * move to a separate layer and have their details filled in from FriendPoolInfo.
 */
using System.Collections.Generic;
using PathologicalGames;
using UnityEngine;
using System.Linq;

public class SpawnPoint : MonoBehaviourExt
{
	public enum TurnType
	{
		LEFT_TURN,
		RIGHT_TURN,
		NO_TURN,
		BOTH,
		NONE
	}

	public bool spawnTrucks = true;
	public bool spawnFriends = true;
	public TurnType allowedTurn;
	public float lineSpeed = 70f;
	public TurnType turnLock = TurnType.NONE;
	public LBMobBehaviour lastSpawnedMob;
	public List<LBMobBehaviour> spawnedMobs;
	[SerializeField]
	private float spawnDistance = 30f;
	/// <summary>
	/// Lowest gap required before a one-off chance spawn. spawnDistance, by contrast, is added on
	/// top of the normal spawn distance.
	/// </summary>
	private float minChanceDistance = 30f;

	public TurnType type;

    public SpawnPoint leftPoint;
    public SpawnPoint rightPoint;

    public bool isActive = true;

    private bool chanceMob;

    public bool debug;

	private void Awake()
	{
		spawnedMobs = new List<LBMobBehaviour>();
	}

    public void GiveChanceMob()
    {
        chanceMob = true;
    }

	public void ForceMobsToTurn(LBMobBehaviour ignoredMob = null)
	{
		foreach (var mob in spawnedMobs.Where(each => each != ignoredMob))
		{
			mob.ForceTurn();
		}
	}

	public void DespawnPassedMobs(float despawnThreshold)
	{
		// Only mobs whose x is below the threshold are despawned; what happens to the list is left
		// to DespawnMob.
		spawnedMobs.ForEach(delegate(LBMobBehaviour each)
		{
			if (each.transform.position.x < despawnThreshold)
			{
				LBTrafficGenerator.Instance.DespawnMob(each);
			}
		});
	}

	public bool ShouldSpawn(float globalDistanceToSpawn)
	{
	    if (!isActive)
	        return false;

        // Example: a global distance of 200 gives max(30, 40) = 40, so a pending chance mob spawns
        // once the last mob is more than 40 away. Otherwise the last mob must be more than 230
        // away (200 + 30). lastSpawnedMob must be set while the point is active.
        float spacing = Mathf.Max(minChanceDistance, globalDistanceToSpawn / 5f);
        if (chanceMob && lastSpawnedMob.GetDistance() > spacing)
        {
            chanceMob = false;
            return true;
        }

		if (lastSpawnedMob.GetDistance() > globalDistanceToSpawn + spawnDistance)
		{
			return true;
		}

		return false;
	}

	public void AddExistingCar(LBMobBehaviour mob)
	{
		spawnedMobs.Add(mob);
	}

	public void RemoveExistingCar(LBMobBehaviour mob)
	{
		spawnedMobs.Remove(mob);
	}

	public void SpawnFriend(SpawnPool pool, string name, LBTrafficGenerator.FriendPoolInfo info)
	{
		GameObject nitro = null;
		DataModel.DataSpace.CarId carId = DataModel.DataSpace.CarId.None;
		// Friend cars are not added to spawnedMobs or stored as lastSpawnedMob, so they do not
		// affect spacing or despawning here.
		Transform friendTrans = pool.Spawn(name, transform.position, transform.rotation);

		if (friendTrans != null)
		{
			GameObject result = CreateFriend(friendTrans, out nitro, out carId).gameObject;
			ApplyFriendInfo(result, info);
		}
	}

	private Transform CreateFriend(Transform friendTrans, out GameObject nitro, out DataModel.DataSpace.CarId carId)
	{
		var mainUnit = friendTrans.gameObject;
		mainUnit.SetActive(true);
		CarViewSettings viewSettings = mainUnit.GetComponent<CarViewSettings>();
		nitro = viewSettings.nitro;
		carId = viewSettings.car;
		var mainCar = mainUnit.GetComponent<SmoothFollow>().carMain;
		// Removing the collider and moving the car to the FriendCar layer stops it from taking
		// part in normal car collisions.
		Object.Destroy(mainCar.collider);
		Transform mainCarTransform = mainCar.transform;
		ApplicationUtils.ChangeLayersRecursively(mainCarTransform, "FriendCar");
		sideCollisionDetection collisionDetector = mainCar.GetComponent<sideCollisionDetection>();
		if (collisionDetector != null)
            collisionDetector.enabled = false;
		return friendTrans;
	}

	private void ApplyFriendInfo(GameObject result, LBTrafficGenerator.FriendPoolInfo friend)
    {
		LBBotBehaviour variable = result.GetComponent<LBBotBehaviour>();
	    // Friends always drive 30 slower than the player's current speed, so the player passes
	    // them.
	    variable.speed = LBTrafficGenerator.Instance.playerCarSpeed - 30.0f;
		result.name = "FriendCar" + friend.info.FacebookId;
		
		FBTexture fbTexture = result.GetComponent<FBTexture>();
		if (friend.info.texture != null)
		{
			fbTexture.texture.mainTexture = friend.info.texture;
		}
		else
		{
			fbTexture.DownloadTexture(friend.info.FacebookId);
		}

		FriendLinker linker = result.GetComponent<FriendLinker>();
		linker.points.text = friend.info.points.ToString();
		linker.username.text = friend.info.username.ToString();
	}

    public void SpawnMob(SpawnPool pool, string name, float offset)
	{
		// Spawns at a random offset in [-offset, offset] along world forward from this point.
		Transform mob = pool.Spawn(name, transform.position + Vector3.forward * Random.Range(-offset, offset), transform.rotation);
		if (mob == null)
		{
			return;
		}

		var behaviour = mob.GetComponent<LBMobBehaviour>();

		spawnedMobs.Add(behaviour);
		LBTrafficGenerator.Instance.RegisterBot(behaviour);
		behaviour.Init();
		// Assigned after Init, so these values are the ones in place once setup is done.
		behaviour.myPoint = this;
		behaviour.speed = lineSpeed;


		lastSpawnedMob = behaviour;
	}
}
