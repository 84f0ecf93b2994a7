using UnityEngine;
using ME;
using PathologicalGames;

/// <summary>
/// The components has to be attached to colliders in the side of player car model 
/// </summary>
public class sideCollisionDetection : MonoBehaviour
{
    public DataModel.IRace _race;

    /// <summary>
    /// A component to be attached to similar colliders to ones that will be called OnCollide
    /// </summary>
    public collisionDetection crasher;

    /// <summary>
    /// Ref to the player to access ssome stuff like side scree shakes
    /// </summary>
    private PlayerCarManager carPlayer;

    private PlayMakerFSM commonStateFsm;

    /// <summary>
    /// Only one component of this type must be presented in scene. Meant to be a singleton 
    /// </summary>
    private static sideCollisionDetection instance;
    /// <summary>
    /// A layer number that used to identify layer of colliders that will call OnTriggerExit and LateUpdate
    /// </summary>
    private int sideObstacleLayer;

    /// <summary>
    /// Smooth follow component from the player. This one will be used to clamp and declamp sizeward movements.
    /// </summary>
    private SmoothFollow smoothFollow;

    /// <summary>
    /// A smooth follow component what wll be used to figure out sideVelocit value.
    /// At the end of race this component may not be present.
    /// </summary>
    private SmoothFollow currentSmoothFollow;

    /// <summary>
    /// A ball of properties that provides valuable data
    /// </summary>
    private GamePropertiesController.MobCollisionProperties properties;
    public static int scores = 0;

    /// <summary>
    /// A second instance removes only this component, so the first one stays the singleton.
    /// </summary>
    private void Awake()
    {
        if (instance != null)
        {
            Destroy(this);
            return;
        }
        instance = this;
    }

    private void Start()
    {
        Init();
        // NameToLayer gives -1 for a missing layer, and then no collider matches
        // sideObstacleLayer.
        sideObstacleLayer = LayerMask.NameToLayer("sideObstacle");

        carPlayer = PlayerCarManager.GetInstance();
        // The mirror break effect is placed at this collider.
        carPlayer.mirrorBreakFX.transform.position = transform.position;
        commonStateFsm = carPlayer.CommonStateFsm;

        // The static score is reset on every scene start.
        scores = 0;
        properties = GamePropertiesController.instance.mobCollisionProperties;
    }

    /// <summary>
    /// Check on smooth follow component presence and refetch one if necessary
    /// </summary>
    private void Init()
    {
        smoothFollow = PlayerCarManager.GetInstance().carAvatar.GetComponent<SmoothFollow>();
        currentSmoothFollow = GetComponent<SmoothFollow>();
    }

    /// <summary>
    /// Used to declamp player car from borders. We don't need to register event started fron the middle of obstacle 
    /// </summary>
    /// <param name="other">collider to check what layer it </param>
    void _OnTriggerExit(Collider other)
    {
        if (other.gameObject.layer == sideObstacleLayer)
        {
            smoothFollow.declamp();
        }
    }

    public void OnCollide(mobsCollisionDetection other, bool fromRight, bool forceStrong, Vector3 collisionPoint)
    {
        // smoothFollow can become null while playing, so both followers are fetched again.
        if (smoothFollow == null)
        {
            Init();
        }

        var raceManager = DataOwnerSample.DataModel.RaceManager;
        _race = raceManager.CurrentRace;
        // Collisions are ignored unless a race exists and is in progress.
        if (_race == null || _race.Status != DataModel.DataSpace.RaceStatus.InProgress)
        {
            return;
        }

        if (other.gameObject.layer == sideObstacleLayer)
        {
            // An obstacle with a lower z than this collider clamps the right side; otherwise the
            // left side is clamped. The clamp uses this collider's z.
            bool leftToRight = other.transform.position.z < transform.position.z;
            if (leftToRight)
            {
                smoothFollow.clampRight(transform.position.z);
            }
            else
            {
                smoothFollow.clampLeft(transform.position.z);
            }

        }
        else if (currentSmoothFollow != null)
        {
            // A forced strong hit uses mirrorBreakThreshold as its speed. CollideMob needs a speed
            // strictly below that to break a mirror, so a strong hit always bumps.
            float speed = forceStrong ? properties.mirrorBreakThreshold : Mathf.Abs(currentSmoothFollow.sideVelocity);
            // sign is +1 when this collider's z is greater than or equal to the other's, and -1
            // otherwise.
            float sign = Mathf.Sign(transform.position.z - other.transform.position.z);
            if (other.mobBeh != null)
            {
				CollideMob (other, speed, sign, _race);
			}

            // Crash effects are shown only when tutorial cinematics are allowed.
            if (TutorialStart.CanPlayCinematic()) //при отключении обучения дополнительные эффекты не нужны
            {
                shaker.ShowCrash(collisionPoint, fromRight, true);
            }



        }
    }

    private void CollideCop(CopAI cop, DataModel.IRace _race)
    {
        // The race status is checked again inside the callback, when the crash completes.
        // Destroying the follower means a cop is credited for a knock only once.
        CarController.GetInstance().Crash(cop.gameObject, 0, delegate()
            {
                commonStateFsm.SendEvent("CrashEvent");
                if (_race.Status == DataModel.DataSpace.RaceStatus.InProgress)
                {
                    _race.RegisterAccidentFatal(DataModel.DataSpace.Opponent.Police);
                }
                CopSmoothFollow follower = cop.follower;
                if (follower != null)
                {
                    Destroy(follower);
                    DataOwnerSample.DataModel.MissionManager.RegisterEvent(DataModel.DataSpace.MissionCategory.KnockCopov, 1);
                    ComboManager.Instance.KnockCar(_race, DataModel.DataSpace.Opponent.Police);
                }
            });
    }

    /// <summary>
    /// This method will be called for any LBMobBehaviour. 
    /// It provides user's car rotation while it is in collision with LBMobBehaviour component.
    /// </summary>
    /// <param name="collisionSpeed">Based on properties. If force strong by parameter collisionDetection.OnCollide
    /// it's based on mobCollisionProperties.mirrorBreakThreshold value else it is based on smoothFollow.sideVelocity </param>
    /// <param name="sign">-1 or 1</param>
    public void CollideMob(mobsCollisionDetection mobsCollision, float collisionSpeed, float sign, DataModel.IRace _race)
    {
		// Speeds below 1 are raised to 1 and pushed away from the hit side. Example: speed 5, sign
		// +1 and fixedDeltaTime 0.02 give -0.1, so the steer value is 0.4 around the centre 0.5.
		float newSteerValue = (Mathf.Abs (collisionSpeed) < 1f ? 1f : collisionSpeed) * -sign * Time.fixedDeltaTime;
       	
		MEControlManager.touchPanel.SetSteerValue (0.5f + newSteerValue, true);

        // Each mob is handled until isTouched is set. The mirror branch returns without setting
        // it, so a mob whose mirror broke can still be bumped later.
        if (!mobsCollision.mobBeh.isTouched)
        {
            // Mirrors break only on destroyable mobs hit more slowly than the threshold; faster
            // hits become bumps.
            bool destroyMirror = mobsCollision.mobBeh.isDestroyable && Mathf.Abs(collisionSpeed) < properties.mirrorBreakThreshold;
            // Sparks and the "collision" event are skipped only when a mob with a broken mirror
            // gets a soft hit again.
            if (mobsCollision.mobBeh.isMirrorHit != destroyMirror)
            {
                commonStateFsm.SendEvent("collision");
                SpawnHitSparks(sign);
            }

            if (!mobsCollision.mobBeh.isDestroyable)
                SoundEffectsManager.PlaySound(SoundEffectsManager.SoundType.CarHit, mobsCollision.mobBeh.transform.position);

            if (destroyMirror)
            {
                bool firstCollisionBroken = false; // True, first time of mirror brake  
                // A mirror is counted once per mob.
                if (!mobsCollision.mobBeh.isMirrorHit)
                {
                    commonStateFsm.SendEvent("mirrorBrake");
                    SpawnMirrorsVXF(sign);
                    if (_race != null)
                    {
                        _race.RegisterMirrors();
                    }

                    // Tutorial cars do not count toward the mirror mission.
                    if (!mobsCollision.mobBeh.tutorialCar)
                        DataOwnerSample.DataModel.MissionManager.RegisterEvent(DataModel.DataSpace.MissionCategory.KnockMirrors, 1);

                    LBMobBehaviour.OnMirrorHit(mobsCollision.mobBeh);

                    firstCollisionBroken = true;
                }

                if (firstCollisionBroken)
                {
                    mobsCollision.mobBeh.isMirrorHit = true;
                }
                return;
            }
            else
            {
                mobsCollision.mobBeh.isTouched = true;
                // Calling StartRegister and then EndRegister records one KnockCar task.
                MEMissions.StartRegister(MEMapInfo.Mission.Complexity.Task.Id.KnockCar);
                MEMissions.EndRegister(MEMapInfo.Mission.Complexity.Task.Id.KnockCar);

                SpawnBumpVXF(sign);
                // Knock missions, combo and nitro credit are given only for living mobs.
                if (mobsCollision.mobBeh.isAlive)
                {
                    mobsCollision.StrongMobHit(collisionSpeed, sign);

                    var missionManager = DataOwnerSample.DataModel.MissionManager;
                    missionManager.RegisterEvent(DataModel.DataSpace.MissionCategory.KnockCar, 1);

                   


                    #region activate combo
                    ComboManager.Instance.KnockCar(_race, DataModel.DataSpace.Opponent.Default);
                    #endregion

                    var car = PlayerCarManager.GetInstance();
                    if (car.turbo)
                    {
                        missionManager.RegisterEvent(DataModel.DataSpace.MissionCategory.KnockCarOnNitro, 1);
                    }
                }
            }

            mobsCollision.mobBeh.isTouched = true;
        }
    }

    void SpawnHitSparks(float sign)
    {
        // The effect spawns at the origin and is then moved to the mirror on the struck side: the
        // right mirror when sign > 0.
        ParticleSystem hitSparks = PoolManager.Pools["VFX"].Spawn(carPlayer.hitSparksVFX, Vector3.zero, Quaternion.identity);

        if (hitSparks == null)
        {
            return;
        }

        hitSparks.transform.position = sign > 0 ? carPlayer.rightMirrorObject.transform.position : carPlayer.leftMirrorObject.transform.position;
        // Turns the sparks sideways, away from the car.
        hitSparks.transform.Rotate(0.0f, -90.0f, 0.0f);
        hitSparks.Play();
    }

    void SpawnBumpVXF(float sign)
    {
        ParticleSystem bumpVFX = PoolManager.Pools["VFX"].Spawn(carPlayer.bumpSSVFX, Vector3.zero, Quaternion.identity);
        if (bumpVFX != null)
        {
            bumpVFX.transform.position = sign > 0 ? carPlayer.rightMirrorObject.transform.position : carPlayer.leftMirrorObject.transform.position;
            bumpVFX.Play();
        }
    }

    void SpawnMirrorsVXF(float sign)
    {
        ParticleSystem mirrorSSVFX = PoolManager.Pools["VFX"].Spawn(carPlayer.mirrorSSVFX, Vector3.zero, Quaternion.identity);
        if (mirrorSSVFX != null)
        {
            mirrorSSVFX.transform.position = sign > 0 ? carPlayer.rightMirrorObject.transform.position : carPlayer.leftMirrorObject.transform.position;
            mirrorSSVFX.Play();
        }
    }
}
