using System;
using DataModel;
using DataModel.DataSpace;
using ME;
using UnityEngine;

/// <summary>
/// The player car: the steering target from the slider, the road border, the crash and its
/// continue offer, and the race state the other race pieces read.
/// </summary>
public class CarController : MonoBehaviour
{
	private static CarController instance;

	public static event Action OnCarCrash;
	public static event Action OnCarRevive;

	public static bool collisionDetection = true;
	public static bool isCrashing;
	public static bool isOnTrampoline;
	public static bool isRailSliding;
	public static bool isOffRoad;
	public static bool isInvincible;

	public static int times;
	public static int LastRaceCashEarned;
	public static int LastRacePointsEarned;

	/// <summary>
	/// The offer to go on after the last fatal accident, for the continue window; null when none is
	/// open.
	/// </summary>
	public static IRaceContinuation continuation;

	public GameObject vinylObject;
	public Texture2D diffuseTexture;
	public ParticleSystem NitroVFX;
	public ME.MECollider carCollider;
	public SmoothFollow smoothFollow;
	public sideCollisionDetection carSideCollisionDetection;

	public float borderDistance;
	public float borderBreakerSize;

	/// <summary>
	/// Seconds of the impact animation, and of the way back on a continue.
	/// </summary>
	public float crashDuration = 1f;
	public float rewindDuration = 1f;

	private Vector3 crashPosition;

	public static CarController GetInstance()
	{
		return instance;
	}

	/// <summary>
	/// The first car of the scene is the player's; friend cars built from the same prefab later
	/// leave the race state alone.
	/// </summary>
	private void Awake()
	{
		if (instance != null)
			return;
		instance = this;
		isCrashing = false;
		isOnTrampoline = false;
		isRailSliding = false;
		isOffRoad = false;
		isInvincible = false;
		times = 0;
		continuation = null;
	}

	/// <summary>
	/// The steering target sits in the car prefab; it is taken out so that the car can follow it.
	/// </summary>
	private void Start()
	{
		if (instance == this && smoothFollow != null && smoothFollow.target != null && smoothFollow.target.IsChildOf(transform))
			smoothFollow.target.parent = transform.parent;
	}

	private void OnDestroy()
	{
		if (instance == this)
			instance = null;
	}

	/// <summary>
	/// The race's shield after a continue makes the car invincible.
	/// </summary>
	private void Update()
	{
		IRace race = CurrentRace();
		isInvincible = race != null && race.ShieldActivity;
	}

	/// <summary>
	/// 0 steers to the left border (+z), 1 to the right one (-z), 0.5 to the centre.
	/// </summary>
	public void OnSliderChange(float steer01)
	{
		if (smoothFollow == null || smoothFollow.target == null)
			return;
		Vector3 position = smoothFollow.target.position;
		position.z = Mathf.Lerp(borderDistance, -borderDistance, steer01);
		smoothFollow.target.position = position;
	}

	public bool IsOutside(out bool isRight)
	{
		float z = transform.position.z;
		isRight = z < 0f;
		return Mathf.Abs(z) > borderDistance - borderBreakerSize;
	}

	/// <summary>
	/// The car is thrown back by the impact speed; when it stops, onComplete runs and the race
	/// offers to continue. A second crash during the first is ignored.
	/// </summary>
	public void Crash(GameObject other, float speed, Action onComplete)
	{
		if (isCrashing)
			return;
		isCrashing = true;
		crashPosition = transform.position;
		if (OnCarCrash != null)
			OnCarCrash();
		SoundEffectsManager.PlaySound(SoundEffectsManager.SoundType.CarCrash, transform.position);

		// Slowing from speed to rest over crashDuration covers speed * crashDuration / 2.
		Vector3 to = crashPosition - new Vector3(speed * crashDuration * 0.5f, 0f, 0f);
		TweenerGlobal.instance.removeTweens(this);
		TweenerGlobal.instance.addTween(transform, crashDuration, crashPosition, to)
			.ease(Ease.OutSine)
			.tag(this)
			.onComplete(t =>
			{
				if (onComplete != null)
					onComplete();
				OfferContinue(other);
			});
	}

	private static IRace CurrentRace()
	{
		if (DataOwnerSample.DataModel == null || DataOwnerSample.DataModel.RaceManager == null)
			return null;
		return DataOwnerSample.DataModel.RaceManager.CurrentRace;
	}

	/// <summary>
	/// The fatal accident goes to the race; its offer, if any, is shown, else the race is over.
	/// </summary>
	private void OfferContinue(GameObject other)
	{
		IRace race = CurrentRace();
		if (race == null || race.Status != RaceStatus.InProgress)
			return;
		continuation = race.RegisterAccidentFatal(GetOpponent(other));
		if (continuation == null)
		{
			FinishRace(race);
			return;
		}
		DataOwnerSample.ShowContinueRacePopup(Revive, () => FinishRace(race));
	}

	private static Opponent GetOpponent(GameObject other)
	{
		if (other == null)
			return Opponent.Default;
		if (other.GetComponent<CopAI>() != null || other.GetComponent<CopHelicopterAI>() != null)
			return Opponent.Police;
		if (other.GetComponent<LBBotBehaviour>() != null)
			return Opponent.Friend;
		return Opponent.Default;
	}

	/// <summary>
	/// The car goes back to where it crashed, on the road's centre line, with the off-road meter
	/// empty, and drives on.
	/// </summary>
	private void Revive()
	{
		times++;
		continuation = null;
		PlayerCarManager playerCarManager = PlayerCarManager.GetInstance();
		transform.parent = playerCarManager.transform;
		Vector3 back = crashPosition;
		back.z = 0f;
		if (smoothFollow != null && smoothFollow.target != null)
		{
			Vector3 target = smoothFollow.target.position;
			target.z = 0f;
			smoothFollow.target.position = target;
		}
		if (WheelBreaker.instance != null)
			WheelBreaker.Reset();
		if (UIRewindController.instance != null)
			UIRewindController.instance.Show();
		TweenerGlobal.instance.removeTweens(this);
		TweenerGlobal.instance.addTween(transform, rewindDuration, transform.position, back)
			.ease(Ease.InOutSine)
			.tag(this)
			.onComplete(t =>
			{
				if (UIRewindController.instance != null)
					UIRewindController.instance.Hide();
				isCrashing = false;
				playerCarManager.crashed = false;
				if (OnCarRevive != null)
					OnCarRevive();
			});
	}

	/// <summary>
	/// Stops the race, keeps what it earned for the results screen and goes there.
	/// </summary>
	private void FinishRace(IRace race)
	{
		continuation = null;
		LastRaceCashEarned = race.Cash;
		LastRacePointsEarned = race.RaitingPoints;
		bool completed;
		RaceResult result;
		if (race.Stop(out completed, out result) && result != null)
		{
			LastRaceCashEarned = result.TotalCash;
			LastRacePointsEarned = result.TotalRaitingPoints;
		}
		Time.timeScale = 1f;
		LoaderVFX.delay = 0.1f;
		LoaderVFX.SceneToLoad = "FinishGameMenu";
		Application.LoadLevel("Loading");
	}
}
