using System;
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

	public GameObject vinylObject;
	public Texture2D diffuseTexture;
	public ParticleSystem NitroVFX;
	public ME.MECollider carCollider;
	public SmoothFollow smoothFollow;
	public sideCollisionDetection carSideCollisionDetection;

	public float borderDistance;
	public float borderBreakerSize;

	public static CarController GetInstance()
	{
		return instance;
	}

	private void Awake()
	{
		instance = this;
	}

	public void OnSliderChange(float steer01)
	{
		throw new NotImplementedException();
	}

	public bool IsOutside(out bool isRight)
	{
		throw new NotImplementedException();
	}

	public void Crash(GameObject other, float speed, Action onComplete)
	{
		throw new NotImplementedException();
	}
}
