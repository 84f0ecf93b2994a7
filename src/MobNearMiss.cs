/*
 * Detects a near miss between this mob and the player's car, at most once per enable. Update
 * tracks the smallest z offset seen while the two are within 2 units on x. Once the player's x is
 * 4 or more past the mob's, it decides once. An offset under 6 counts for missions, and during a
 * race in progress, off a trampoline, it also registers with the race, plays an effect at a mirror
 * and raises OnNearMiss.
 */
using DataModel;
using DataModel.DataSpace;
using PathologicalGames;
using UnityEngine;

public class MobNearMiss : MonoBehaviour
{
	private PlayerCarManager playerCarManager;

	private LBMobBehaviour mover;

	public bool crashed;

	private bool shown;

	/// <summary>
	/// Signed z offset (mob minus player) with the smallest magnitude seen so far. It starts at
	/// float.MaxValue so the first sample replaces it.
	/// </summary>
	private float minZ;

	public MobNearMiss()
	{
	}

	private void OnEnable()
	{
		if (this.mover == null)
		{
			this.mover = base.GetComponent<LBMobBehaviour>();
		}
		this.playerCarManager = PlayerCarManager.GetInstance();
		// Resetting here gives each enable a new check. If the mob never comes within 2 on x, minZ
		// stays at MaxValue and no near miss counts.
		this.minZ = 3.40282347E+38f;
		this.shown = false;
		this.crashed = false;
	}

	private void SpawnHitVXF(float sign)
	{
		ParticleSystem particleSystem = PoolManager.Pools["VFX"].Spawn(this.playerCarManager.nearMissSSVFX, Vector3.zero, Quaternion.identity);
		if (particleSystem == null)
		{
			return;
		}
		// A zero or negative sign uses the right mirror and a positive sign the left. For example,
		// minZ of -4.5 plays the effect at the right mirror turned 90 degrees.
		if (sign <= 0f)
		{
			particleSystem.transform.position = this.playerCarManager.rightMirrorObject.transform.position;
			particleSystem.transform.Rotate(0f, 90f, 0f);
		}
		else
		{
			particleSystem.transform.position = this.playerCarManager.leftMirrorObject.transform.position;
			particleSystem.transform.Rotate(0f, -90f, 0f);
		}
		particleSystem.Play();
		SoundEffectsManager.PlaySound(SoundEffectsManager.SoundType.NearMiss, base.transform.position);
	}

	private void Update()
	{
		if (!this.mover.isAlive || this.mover.isTouched)
		{
			return;
		}
		if (this.playerCarManager == null || this.playerCarManager.CarTransform == null || this.shown || this.crashed)
		{
			return;
		}
		Vector3 position = base.transform.position;
		Vector3 vector3 = this.playerCarManager.CarTransform.position;
		if (Mathf.Abs(position.x - vector3.x) <= 2f)
		{
			float single = position.z - vector3.z;
			if (Mathf.Abs(this.minZ) > Mathf.Abs(single))
			{
				this.minZ = single;
			}
		}
		if (vector3.x - position.x >= 4f)
		{
			// shown is set before the distance test, so a pass counts once whether or not it was
			// close enough.
			this.shown = true;
			if (Mathf.Abs(this.minZ) >= 6f)
			{
				return;
			}
			// The mission event counts even when no race is in progress, while the race, effect
			// and callback need the checks below.
			DataOwnerSample.DataModel.MissionManager.RegisterEvent(MissionCategory.NearMiss, 1);
			IRace currentRace = DataOwnerSample.DataModel.RaceManager.CurrentRace;
			if (currentRace != null && currentRace.Status == RaceStatus.InProgress && !CarController.isOnTrampoline)
			{
				currentRace.RegisterNiarmiss();
				this.SpawnHitVXF(Mathf.Sign(this.minZ));
				PlayerCarManager.OnNearMiss.Invoke(this.mover);
			}
		}
	}
}
