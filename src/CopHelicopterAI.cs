/*
 * Runs a repeating helicopter attack that starts when the race's pursuit level equals the
 * configured spawn level. Hunt waits, shows the view, wanders along z between the spawn points'
 * range, aligns to the spawn point nearest the player, then makes a straight run in -x while
 * spawning bullet effects and playing looped sounds. A car overlap during the run crashes the
 * player. Cleanup ends an attack, hides the view, stops every coroutine and restarts Hunt, so the
 * cycle repeats. Static events announce the start and end of each attack, and Awake stores the
 * instance.
 */
using System.Collections;
using System.Linq;
using System;
using DataModel.DataSpace;
using ME;
using PathologicalGames;
using UnityEngine;
using System.Collections.Generic;

public class CopHelicopterAI : MonoBehaviourExt
{
	public static Action OnReadyToAttack = () => { };
	public static Action OnFinishedAttack = () => { };

	/// <summary>
	/// Set in Awake, so the last helicopter to wake is the one exposed.
	/// </summary>
	public static CopHelicopterAI instance { get; private set; }

	#region Parameters

	public Transform[] spawnPoints;

	public float wanderTime = 3f;

	public float alignTime = 1f;
	public float alignOffset = 1f;

	public AnimationCurve movementCurve;

	private MECollider viewCollider;
	public GameObject view;

	public AudioSource helicopterFlySource;
	public AudioSource helicopterShootSource;
	public ParticleSystem bulletEffect;
	public float soundFadeTime = 1f;
	public float bulletEffectInterval = 1f;

	#endregion

	private Vector2 horizontalRange;
	private CarController playerCarController;

	private GamePropertiesController.HelicopterProperties properties;

	/// <summary>
	/// When false, Hunt polls once a second instead of attacking.
	/// </summary>
	public bool isActive = true;
	
	private void Awake()
	{
		instance = this;
	}

	private void Start()
	{
		foreach (var spawnPoint in spawnPoints)
		{
			// The range starts at (0,0), so it always includes z = 0: spawn z values 2 and 5 give
			// (0, 5).
			horizontalRange.x = Mathf.Min(horizontalRange.x, spawnPoint.transform.position.z);
			horizontalRange.y = Mathf.Max(horizontalRange.y, spawnPoint.transform.position.z);
		}
		var race = DataOwnerSample.DataModel.RaceManager.CurrentRace;
		// If no race exists at Start the helicopter never subscribes and never hunts.
		if (race != null) race.PursuitLevelChangedEvent += OnPursuitLevelChange;

			
		properties = GamePropertiesController.instance.helicopterProperties;

		playerCarController = CarController.GetInstance();
		viewCollider = view.GetComponent<MECollider>();
	}

	void OnEnable()
	{
		// The view stays hidden until Hunt shows it.
		view.SetActive(false);
	}

	public override void OnDestroy()
	{
		CarController.OnCarCrash -= Cleanup;
		// Static events are reset so handlers from this scene do not outlive it.
		OnReadyToAttack = () => { };
		OnFinishedAttack = () => { };
		// Unsubscribing needs the current race, so it is skipped when any link to it is missing.
		if (DataOwnerSample.DataModel == null || DataOwnerSample.DataModel.MissionManager == null || DataOwnerSample.DataModel.RaceManager == null || DataOwnerSample.DataModel.RaceManager.CurrentRace == null) return;

		var race = DataOwnerSample.DataModel.RaceManager.CurrentRace;
		if (race != null) race.PursuitLevelChangedEvent -= OnPursuitLevelChange;
	}

	#region Logic Animation

	private void OnPursuitLevelChange(int currentLevel)
	{
		// Only an exact match starts hunting; the crash subscription lets a player crash end the
		// attack.
		if (currentLevel == properties.spawnLevel)
		{
			CarController.OnCarCrash += Cleanup;
			StartCoroutine(Hunt());
		}
	}

	IEnumerator Wander(float wanderTime)
	{
		float timer = 0;
		while (timer < wanderTime)
		{
			timer += Time.deltaTime;
			Vector3 newPosition = transform.position;
			// The curve maps elapsed seconds to a fraction of the z range: 0 gives the minimum z,
			// 1 the maximum.
			newPosition.z = Mathf.Lerp(horizontalRange.x, horizontalRange.y, movementCurve.Evaluate(timer));
			transform.position = newPosition;
			yield return null;
		}
	}

	IEnumerator Align(float alignTime, Vector3 alignTo)
	{
		float timer = 0;
		var from = transform.position;
		while (timer < alignTime)
		{
			timer += Time.deltaTime;
			// On the last frame timer/alignTime can exceed 1; Vector3.Lerp clamps it, so the
			// helicopter ends exactly on alignTo.
			transform.position = Vector3.Lerp(from, alignTo, timer / alignTime);
			yield return null;
		}
	}

	IEnumerator AttackRun(float runSpeed, Vector3 from, Vector3 to)
	{
		OnReadyToAttack();
		var currentPosition = from;

		var carCollider = CarController.GetInstance().carCollider;
		// MoveTowards lands exactly on the target, so this comparison ends the loop for a positive
		// speed.
		while (currentPosition != to)
		{
			currentPosition = Vector3.MoveTowards(currentPosition, to, runSpeed * Time.deltaTime);
			transform.position = currentPosition;

			if (carCollider.Intersects(viewCollider))
			{
				// OnCarHit calls Cleanup, whose StopAllCoroutines also ends this run.
				OnCarHit();
			}
			
			yield return null;
		}
	}

	void OnCarHit()
	{
		Cleanup();
		playerCarController.Crash(gameObject, 0f, () =>
		{
			var playerCarManager = PlayerCarManager.GetInstance();
			playerCarManager.CommonStateFsm.SendEvent("CrashEvent");
		});
	}

	IEnumerator AttackRunEffects(float interval, ParticleSystem particle)
	{
		// Endless; only StopAllCoroutines in Cleanup stops it.
		while (true)
		{
			SpawnEffect(particle);
			yield return new WaitForSeconds(interval);
		}
	}

	void SpawnEffect(ParticleSystem particle)
	{
		// A random z offset within ±0.7 spreads the bullet effects.
		Vector3 p = new Vector3(0f, 0f, UnityEngine.Random.Range(-0.7f, 0.7f));
		ParticleSystem newPart = PoolManager.Pools["VFX"].Spawn(particle, transform.position + p, Quaternion.AngleAxis(-90, Vector3.right));
		if (newPart != null)
		{
			newPart.Play();
		}
	}

	void PlayLoopedSound(AudioSource source, SoundEffectsManager.SoundType soundType)
	{
		// With sound effects off the source is never started.
		if (!SoundManager.GetInstance().enableSFX) return;
		var clip = SoundEffectsManager.GetAudioClip(soundType);
		source.clip = clip;
		source.loop = true;
		source.Play();
	}

	IEnumerator FadeAudioSource(AudioSource source, float duration, float from, float to)
	{
		float i = 0;
		while (i < duration)
		{
			// Time advances after the yield, so the first frame uses the start volume and the last
			// assigned volume stays just short of the end value; Cleanup stops both sources
			// afterwards.
			source.volume = Mathf.Lerp(from, to, i / duration);
			yield return null;
			i += Time.deltaTime;
		}
	}

	#endregion

	Vector3 GetClosestSpawnPointToPlayer()
	{
		Vector3 result = new Vector3();
		float closestDistance = float.MaxValue;
		foreach (var point in spawnPoints)
		{
			// Squared distance keeps the same order without a square root; an empty spawnPoints
			// array returns the zero vector.
			var distance = (playerCarController.transform.position - point.position).sqrMagnitude;
			if (distance < closestDistance)
			{
				closestDistance = distance;
				result = point.position;
			}
		}
		return result;
	}

	IEnumerator Hunt()
	{
		if (isActive)
		{
			yield return new WaitForSeconds(properties.spawnInterval);

			CopStarsViewController.instance.SpawnCop();

			// SPAWN
			view.SetActive(true);
			// Appears at the player's x plus alignOffset, keeping its own y and z.
			transform.position = new Vector3(playerCarController.transform.position.x + alignOffset,
				transform.position.y, transform.position.z);
			helicopterFlySource.volume = 1f;
			helicopterShootSource.volume = 1f;

			// WANDER
			PlayLoopedSound(helicopterFlySource, SoundEffectsManager.SoundType.HelicopterFly);
			StartCoroutine(Wander(wanderTime));
			// Wander runs on its own, and Hunt waits the same duration before aligning.
			yield return new WaitForSeconds(wanderTime);

			// ALIGN
			var closestSpawnPoint = GetClosestSpawnPointToPlayer();
			// The target x is alignOffset in world space, with y and z taken from the nearest
			// spawn point.
			yield return StartCoroutine(Align(alignTime,
				new Vector3(alignOffset, closestSpawnPoint.y, closestSpawnPoint.z)));
			
			var from = transform.position;
			// The run covers 2 × alignOffset in -x: offset 1 goes from x = 1 to x = -1.
			var to = from - new Vector3(2f * alignOffset, 0, 0);

			// ATTACK
			StartCoroutine(AttackRun(properties.attackRunSpeed, from, to));
			StartCoroutine(AttackRunEffects(bulletEffectInterval, bulletEffect));
			PlayLoopedSound(helicopterShootSource, SoundEffectsManager.SoundType.HelicopterShoot);
			// Waits the run's duration, e.g. a distance of 2 at speed 4 takes 0.5 s.
			yield return new WaitForSeconds((to - from).magnitude / properties.attackRunSpeed);

			// DESPAWN
			StartCoroutine(FadeAudioSource(helicopterFlySource, soundFadeTime, 1f, 0f));
			// Both fades last soundFadeTime, so waiting on one covers both.
			yield return StartCoroutine(FadeAudioSource(helicopterShootSource, soundFadeTime, 1f, 0f));

			// REGISTER MISSION EVENT
			ComboManager.Instance.KnockCar(DataOwnerSample.DataModel.RaceManager.CurrentRace, Opponent.Police);

			// CLEANUP
			Cleanup();
		}
		else 
		{
			yield return new WaitForSeconds(1f);
			StartCoroutine(Hunt());
		}
	}

	void Cleanup()
	{
		OnFinishedAttack();
		if (helicopterFlySource != null) helicopterFlySource.Stop();
		if (helicopterShootSource != null) helicopterShootSource.Stop();
		if (view == null) return;

		view.SetActive(false);
		CopStarsViewController.instance.ReleaseCop();

		// Also stops the Hunt that called Cleanup, so the fresh Hunt below is the only one
		// running.
		StopAllCoroutines();
		StartCoroutine(Hunt());
	}
}
