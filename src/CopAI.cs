/*
 * Drives a pursuing cop car forward each frame and reacts to the player's nitro and to contact
 * with the player. Init resets the pursuit flags and records the spawn position and the base
 * speed. Update binds the player avatar as the follow target on first use, tweens speed to a
 * negative value while turbo is on and back to the base speed when it ends, and releases the cop
 * once it falls 5 units behind its spawn x. Contact with the player's collider then picks a top
 * crash (OnMobCrash) or a crash into the player (OnCarCrash).
 */
using System;
using System.Linq;
using DataModel.DataSpace;
using ME;
using MEMath = ME.MEMath;
using UnityEngine;

public class CopAI : MonoBehaviourExt
{
	/// <summary>
	/// Starts as an empty delegate so it can be invoked with no subscribers.
	/// </summary>
	public static Action OnLostWithNitro = () => { };

	public float relativeSpeed = 5.5f;
	public CopSmoothFollow follower;
	public float nitroSpeedDropScale = 2f;
	public float firstApproachSpeedScale = 4f;
	public float firstApproachDistance = 3f;
	private bool hasApproached;
	public MECollider meCollider;

	private MEMath.Bounds.HitInfo lastHitInfo;
	public bool isAlive = true;

	private MECollider playerCollider;

	private Transform target;

	private bool stayAway;

	private float oldRelativeSpeed;

	private Vector3 spawnPosition;

	public void Init(float pursuitSpeed, float pursuitStrength)
	{
		isAlive = true;
		stayAway = false;
		hasApproached = false;
		playerCollider = PlayerCarManager.GetInstance().GetCollider();
		follower.enabled = true;
		relativeSpeed = pursuitSpeed;
		follower.strength = pursuitStrength;
		// Baseline speed that the nitro tweens scale from and return to.
		oldRelativeSpeed = relativeSpeed;
		spawnPosition = transform.position;
		// Cancels any speed tween tagged with this cop from earlier use.
		TweenerGlobal.instance.removeTweens(this);
	}

	private void SetupSpeedTweener(float from, float to)
	{
		// Removing first keeps a single tween writing relativeSpeed; two running tweens would
		// fight over it.
		TweenerGlobal.instance.removeTweens(this);
		// Two-second InOutSine tween; the tag lets removeTweens(this) find it later.
		TweenerGlobal.instance.addTween(this, 2f, from, to)
			.ease(Ease.InOutSine)
			.onUpdate((self, value) => { self.relativeSpeed = value; })
			.tag(this);
	}

	private void Update()
	{
		var playerCarManager = PlayerCarManager.GetInstance();
		if (target == null)
		{
			target = follower.target = playerCarManager.carAvatar.transform;
		}
		if (playerCarManager.turbo)
		{
			if (!stayAway)
			{
				stayAway = true;
				// With base speed 5.5 and drop scale 2 the target is -11, so the cop drifts
				// backward away from the player.
				SetupSpeedTweener(relativeSpeed, -nitroSpeedDropScale * oldRelativeSpeed); 
			}
			else if (transform.position.x < spawnPosition.x - 5.0f)
			{
				// Reached only while turbo stays on after the slowdown has begun.
				GoAway();
				OnLostWithNitro();
				ComboManager.Instance.KnockCar(DataOwnerSample.DataModel.RaceManager.CurrentRace, Opponent.Police);
			}
		}
		else
		{
			if (stayAway)
			{
				stayAway = false;
				SetupSpeedTweener(relativeSpeed, oldRelativeSpeed); 
			}
		}

		var distance = playerCarManager.transform.position.x - transform.position.x;
		// Latches true the first time the cop is within firstApproachDistance in x; until then
		// speed is multiplied, e.g. 5.5 × 4 = 22.
		hasApproached = hasApproached || Mathf.Abs(distance) <= firstApproachDistance;
		var scaledSpeed = relativeSpeed;
		if (!hasApproached) scaledSpeed *= firstApproachSpeedScale;
		// Scaled by deltaTime so movement is per second, not per frame.
		var translation = transform.forward * scaledSpeed * Time.deltaTime;
		transform.position += translation;

		if (playerCollider == null || meCollider == null)
			return;

		var hitInfo = new MEMath.Bounds.HitInfo();

		if (meCollider.Intersects(playerCollider, ref hitInfo))
		{
			// lastHitInfo is updated only while apart, so it holds the last frame before contact;
			// a y intersection appearing at contact means a hit from above, anything else crashes
			// the player.
			if (!lastHitInfo.yIntersection && hitInfo.yIntersection)
				OnMobCrash(null, false, hitInfo.collisionPoint);
			else
				OnCarCrash(playerCollider.gameObject, true, Vector3.zero);
		}
		else
		{
			lastHitInfo = hitInfo;
		}
	}

	public void GoAway()
	{
		MEMissions.StartRegister(MEMapInfo.Mission.Complexity.Task.Id.PoliceBreak, 1);
		MEMissions.EndRegister(MEMapInfo.Mission.Complexity.Task.Id.PoliceBreak);
		CopCarSpawnController.instance.ReleaseCop();
	}

	public void OnCarCrash(GameObject other, bool fromRight, Vector3 collisionPoint)
	{
		// The isAlive flag makes the crash sequence run once per Init.
		if (!isAlive) return;
		isAlive = false;
		shaker.ShowCrash(collisionPoint, fromRight, false, 2f, () =>
		{
			CarController.GetInstance().Crash(gameObject, relativeSpeed, () =>
			{
				other.transform.parent = transform;
				PlayerCarManager.GetInstance().carAvatar.transform.parent = transform;
				var pcm = PlayerCarManager.GetInstance();
				pcm.disableNitro(true);
				pcm.CommonStateFsm.SendEvent("CrashEvent");
				pcm.crashed = true;
			});
		});
		// Tweens to the negative traffic speed.
		SetupSpeedTweener(relativeSpeed, -LBTrafficGenerator.Instance.currentCarSpeed);
	}

	public void OnMobCrash(LBMobBehaviour mob, bool fromRight, Vector3 collisionPoint)
	{
		follower.enabled = false;
		GoAway();
		// Unlike OnCarCrash, this path has no isAlive guard.
		isAlive = false;
		DataOwnerSample.DataModel.MissionManager.RegisterEvent(MissionCategory.CopovTrap, 1);
		SoundEffectsManager.PlaySound(SoundEffectsManager.SoundType.CarCrash, transform.position);
	}
}
