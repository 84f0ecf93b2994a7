/*
 * Runs the collision logic for one traffic mob on every physics tick. First it tests the mob's
 * collider against the player car and the cop car. Then it scans a small slice of the other active
 * mobs. A player contact is treated either as a side or back contact, which goes to the car's
 * side-collision handler, or as a crash of the player car. A mob-to-mob hit pushes this mob with a
 * tweened impulse and can pass the hit on to the other mob. AddImpulse and StrongMobHit write the
 * collision state (isProjectile, isHitByPlayer, speed, direction), ResolveCollision reads it, and
 * OnEnable resets it.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

using PathologicalGames;
using PlayerCarEnums;


public class mobsCollisionDetection : MonoBehaviour {

    public LBMobBehaviour   mobBeh;

    public bool	fatalBack	= true;

    public  DataModel.IRace currentRace;

    private PlayerCarManager                    carPlayer;
    /// <summary>
    /// Holds the mobs this one has already resolved a hit against, so each pair is handled once
    /// until OnEnable clears the set.
    /// </summary>
    private HashSet<LBMobBehaviour>             ignoredMobBehaviours    = new HashSet<LBMobBehaviour>();
    private GamePropertiesController.MobCollisionProperties properties;

    public ME.MECollider            meCollider;
    /// <summary>
    /// Holds the hit info that the last non-intersecting player test wrote. CheckPlayerCollision
    /// uses it to judge along which axis the contact began.
    /// </summary>
    private ME.MEMath.Bounds.HitInfo lastHitInfo;
    private bool                    isProjectile;

    private bool                    isHitByPlayer;
    private float                   currentCollisionSpeed;
    private float                   currentCollisionDirection    = 1f;

    public static Action    OnDoubleBump                = () => { return; };
    
    /// <summary>
    /// Sets how many mobs are tested per tick, with currentColliderIndex as a cursor kept across
    /// ticks. With 5 active mobs the ticks test 0–1, then 2–3, then 4, and the cursor then wraps to
    /// 0.
    /// </summary>
    private int collisionsPerFrame = 2;
    private int currentColliderIndex;

#region UnityCallbacks
    private void Start() {
        carPlayer = PlayerCarManager.GetInstance();

        properties = GamePropertiesController.instance.mobCollisionProperties;
    }

    private void OnEnable() {
        isProjectile    = false;
        isHitByPlayer   = false;
        currentCollisionSpeed       = 0f;
        currentCollisionDirection   = 0f;
        ignoredMobBehaviours.Clear();
    }

    private void FixedUpdate() {
        CheckPlayerCollision();

        CheckMobCollisions();
    }
#endregion UnityCallbacks

#region MISC
    private void CheckMobCollisions() {
        var activeMobs  = LBTrafficGenerator.Instance.GetActiveMobs();
        var lastIndex   = Mathf.Min(activeMobs.Count, currentColliderIndex + collisionsPerFrame);
        while (currentColliderIndex < lastIndex) {
            var hitMobBeh   = activeMobs[currentColliderIndex];
            if (hitMobBeh.collisionDetecton != this && 
                !ignoredMobBehaviours.Contains(hitMobBeh) && 
                hitMobBeh.meCollider.Intersects(meCollider)) {

                // A mob that is not yet moving becomes a projectile, with speed 5 and a sign taken
                // from its x offset to the other mob. isHitByPlayer is cleared afterwards because
                // StrongMobHit sets it, and a mob-started chain must not count as a double bump.
                if (!isProjectile) {
                    var sign    = Mathf.Sign(transform.position.x - hitMobBeh.transform.position.x);
                    StrongMobHit(5f, sign);
                    isHitByPlayer       = false;
                }
                ResolveCollision(hitMobBeh);
                ignoredMobBehaviours.Add(hitMobBeh);
                // The break leaves the cursor on the mob that was hit, so the next tick tests it
                // again, but the ignored set skips it.
                break;
            }
            ++currentColliderIndex;
        }

        if (currentColliderIndex >= activeMobs.Count) {
            currentColliderIndex = 0;
        }
    }

    /// <summary>
    /// Returns early when the other mob has no detection component, or when it is already a
    /// projectile and this mob is not.
    /// </summary>
    private void ResolveCollision(LBMobBehaviour otherMob) {
        var otherMobDetection   = otherMob.collisionDetecton;
        if (otherMobDetection == null || (otherMobDetection.isProjectile && !isProjectile)) {
            return;
        }

        // Against an indestructible mob, this mob bounces back in the reversed direction.
        // Otherwise the hit passes to the other mob: as a full strong hit if the player started
        // the chain, or else as a plain impulse.
        if (otherMobDetection.mobBeh != null && !otherMobDetection.mobBeh.isDestroyable) {
            AddImpulse(currentCollisionSpeed, -currentCollisionDirection);
        } else {
            if (isHitByPlayer) {
                otherMobDetection.StrongMobHit(currentCollisionSpeed, currentCollisionDirection);
            } else {
                otherMobDetection.AddImpulse(currentCollisionDirection, currentCollisionDirection);
            }
        }

        // Only chains that the player started count as a double bump. The effect spawns after a
        // 0.5 s delay. Without a current race, both the race registration and the OnDoubleBump
        // event are skipped.
        if (isHitByPlayer) {
            TweenerGlobal.instance.addTween(this, 0.5f, 0f, 0f).onComplete((self) => {
                SpawnDoubleBumpVXF(currentCollisionDirection);
            });

            if (DataOwnerSample.DataModel == null ||
                DataOwnerSample.DataModel.RaceManager == null ||
                DataOwnerSample.DataModel.RaceManager.CurrentRace == null) {
                return;
            }

            DataOwnerSample.DataModel.RaceManager.CurrentRace.RegisterDoubleBump();

            OnDoubleBump();
        }
    }
#endregion MISC

    private void CheckPlayerCollision() {
        if (!CarController.collisionDetection || CarController.isCrashing) {
            return;
        }

        var playerCollider      = carPlayer.GetCollider();
        var sideCollision       = CarController.GetInstance().carSideCollisionDetection;
        
        // A mirror-hit mob can only collide until it has been touched.
        bool canCollide     = !mobBeh.isMirrorHit || !mobBeh.isTouched;
        
        ME.MEMath.Bounds.HitInfo colliderHitInfo = default(ME.MEMath.Bounds.HitInfo);
        if (playerCollider != null && canCollide) {
            if (meCollider.Intersects(playerCollider, ref colliderHitInfo)) {

                // The contact counts as a back or side contact when the player is invincible or on
                // a trampoline, or when the last miss showed z overlap. It also counts when the
                // last miss had neither x nor z overlap and the current hit overlaps in y.
                bool collidingFromBack  = CarController.isInvincible;
                collidingFromBack       = collidingFromBack || (!lastHitInfo.xIntersection && !lastHitInfo.zIntersection && colliderHitInfo.yIntersection);
                collidingFromBack       = collidingFromBack || lastHitInfo.zIntersection || CarController.isOnTrampoline;

                var isFatalHit  = false;

                if (!collidingFromBack) {
                    // Otherwise the half-width sum in x is compared with the z separation. For
                    // example, sizes of 2 and 2 give 2, a z gap of 1.9 leaves 0.1, and a threshold
                    // of 0.2 makes the hit a fatal back hit.
                    var diplacementX    = (meCollider.size.x + playerCollider.size.x) * 0.5f;
                    var displacementZ   = (meCollider.transform.position - playerCollider.transform.position).z;
                    var penetration     = diplacementX - Mathf.Abs(displacementZ);

                    collidingFromBack   = Mathf.Abs(penetration) < properties.backCollisionThreshold;
                    isFatalHit          = collidingFromBack;
                }
                isFatalHit  = isFatalHit || CarController.isInvincible;
                if (collidingFromBack) {
                    if (mobBeh.tutorialCar) {
                        mobBeh.isTouched = true;
                    }

                    sideCollision.OnCollide(this, true, isFatalHit, Vector3.zero);
                } else if (!mobBeh.isTouched || !mobBeh.tutorialCar) {
                    OnCollision(playerCollider.gameObject, true, Vector3.zero);
                }
            } else {
                lastHitInfo = colliderHitInfo;
            }
        }

        // Tutorial cars skip the cop check.
        if (mobBeh.tutorialCar) {
            return;
        }

        CopAI cop   = CopCarSpawnController.instance.GetCopInstance();
        if (cop != null && meCollider.Intersects(cop.meCollider)) {
            if (DataOwnerSample.DataModel != null) {
                DataOwnerSample.DataModel.MissionManager.RegisterEvent (DataModel.DataSpace.MissionCategory.KnockCopov, 1);
            }
            cop.OnMobCrash(mobBeh, true, Vector3.zero);
        }
    }

    /// <summary>
    /// Does nothing for dead mobs or when fatalBack is off. The player car crashes at half the
    /// mob's speed. Its callback crashes the mob and shakes the camera, then disables nitro, sends
    /// CrashEvent and stores the current race.
    /// </summary>
    private void OnCollision(GameObject other, bool fromRight, Vector3 collisionPoint) {
        if (!mobBeh.isAlive || !fatalBack) {
            return;
        }

        CarController.GetInstance().Crash(other, mobBeh.speed * 0.5f, () => {
            mobBeh.Crash();

            shaker.ShowCrash(collisionPoint, fromRight, false, 2f, () => {
                PlayerCarManager cm = PlayerCarManager.GetInstance();
                cm.disableNitro(true);
                cm.CommonStateFsm.SendEvent ("CrashEvent");
                cm.crashed = true;

                DataModel.IRaceManager raceManager = DataOwnerSample.DataModel.RaceManager;
                currentRace = raceManager.CurrentRace;
            });
        });
    }

    /// <summary>
    /// Applies only to destroyable mobs. It kills the mob if it is alive, pushes it, and marks it
    /// as hit by the player, so ResolveCollision passes on a strong hit and counts a double bump.
    /// </summary>
    public void StrongMobHit(float collisionSpeed, float sign) {
        if (!mobBeh.isDestroyable) {
            return;
        }
        isProjectile    = mobBeh.isDestroyable;

        if (mobBeh.isAlive) {
            mobBeh.Crash();
            mobBeh.OnTurnComplete();
        }

        AddImpulse(collisionSpeed, sign);
        isHitByPlayer    = true;
    }

    /// <summary>
    /// Stores the speed and direction for ResolveCollision. It precomputes a fixed step of position
    /// and rotation that the tween adds on each update for 3 s, skipping paused frames. Any earlier
    /// tweens tagged with this component are removed first, so a new impulse replaces the old one.
    /// When the tween completes, the mob is despawned.
    /// </summary>
    private void AddImpulse(float collisionSpeed, float sign) {
        if (!mobBeh.isDestroyable) {
            return;
        }
        isProjectile    = mobBeh.isDestroyable;
        currentCollisionSpeed       = collisionSpeed;
        currentCollisionDirection   = sign;

        var dPosition   = Vector3.forward * -sign * properties.collisionSpeedMultiplier * collisionSpeed * Time.fixedDeltaTime;
        var dRotation   = Quaternion.AngleAxis(sign * collisionSpeed * properties.collisionTorqueMultiplier, Vector3.up);
        
        var time    = 3f;

        SpawnExplosion(transform);
        TweenerGlobal.instance.removeTweens(this);
        TweenerGlobal.instance.addTween(mobBeh, time, 0f, 1f).onUpdate((LBMobBehaviour self, float value) => {
            if (self == null || PlayerCarManager.GetInstance().gameIsPaused) {
                return;
            }
            self.transform.position += dPosition;
            self.transform.rotation *= dRotation;
        }).onComplete(Despawn).tag(this);
    }

    /// <summary>
    /// Static so that it fits the tween's onComplete callback. The null check covers a mob that was
    /// destroyed while the tween ran.
    /// </summary>
    private static void Despawn (LBMobBehaviour target) {
        if (target == null) {
            return;
        }

        if (LBTrafficGenerator.Instance != null) {
            LBTrafficGenerator.Instance.DespawnMob(target);
        }
    }

    private void SpawnDoubleBumpVXF(float sign) {
        var vfx = PoolManager.Pools["VFX"].Spawn(carPlayer.doubleBumpSSVFX, Vector3.zero, Quaternion.identity) as ParticleSystem;
        if (vfx == null) {
            return;
        }

        // A positive sign places the effect at the player's right mirror, and any other sign at
        // the left mirror.
        vfx.transform.position    = sign > 0 ? carPlayer.rightMirrorObject.transform.position : carPlayer.leftMirrorObject.transform.position;
        vfx.Play ();
    }

    private void SpawnExplosion(Transform target) {
        var explosions      = PlayerCarManager.GetInstance().expolosionsVFX;
        
        // AddImpulse passes this object's own transform, so the z difference is 0 and Mathf.Sign
        // returns 1, which gives the 180° rotation.
        var sign            = Mathf.Sign(transform.position.z - target.position.z);

        var id              = UnityEngine.Random.Range(0, explosions.Count);
        var explosion       = PoolManager.Pools["VFX"].Spawn(explosions[id].transform, target.position, Quaternion.identity);
        if (explosion == null) {
            return;
        }
        
        // The explosion is parented to the target so it moves with the pushed mob. It returns to
        // the pool after a 2 s tween.
        explosion.transform.parent       = target;
        explosion.transform.rotation     = (sign > 0) ? Quaternion.AngleAxis(180, Vector3.up) : Quaternion.identity;
        
        TweenerGlobal.instance.addTween(explosion, 2f, 0f, 1f).onComplete((self) => {
            if (self != null) {
                PoolManager.Pools["VFX"].Despawn(self.transform);
            }
        });
    }
}
