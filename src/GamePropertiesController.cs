/*
 * Holds inspector-tunable settings for police cars, helicopters, road blocks and mob collisions,
 * reached through a static instance that Awake sets. Each spawner group has a spawn level and an
 * interval range, and its spawnInterval property draws a new random value on every read. Values
 * assigned in constructors are only defaults, and serialized inspector values replace them.
 */
using System;
using UnityEngine;

public class GamePropertiesController : MonoBehaviour
{
	public GamePropertiesController.PoliceCarProperties policeCarProperties = new GamePropertiesController.PoliceCarProperties();

	public GamePropertiesController.HelicopterProperties helicopterProperties = new GamePropertiesController.HelicopterProperties();

	public GamePropertiesController.RoadBlockProperties roadBlockProperties = new GamePropertiesController.RoadBlockProperties();

	public GamePropertiesController.MobCollisionProperties mobCollisionProperties = new GamePropertiesController.MobCollisionProperties();

	/// <summary>
	/// Null until some component's Awake runs. If several exist, it refers to whichever ran Awake
	/// last.
	/// </summary>
	public static GamePropertiesController instance
	{
		get;
		private set;
	}

	private void Awake()
	{
		GamePropertiesController.instance = this;
	}

	public GamePropertiesController()
	{
	}

	[Serializable]
	public class HelicopterProperties
	{
		public int spawnLevel;

		public Vector2 spawnIntervalRange;

		public float attackRunSpeed;

		/// <summary>
		/// Float Random.Range includes both ends, so with the default range each read returns a
		/// value from 20 to 30. Two reads can differ, so cache the value if it is needed twice.
		/// </summary>
		public float spawnInterval
		{
			get
			{
				return UnityEngine.Random.Range(this.spawnIntervalRange.x, this.spawnIntervalRange.y);
			}
		}

		public HelicopterProperties()
		{
			// Helicopters default to spawn level 2, police cars to 1 and road blocks to 3.
			this.spawnLevel = 2;
			this.spawnIntervalRange = new Vector2(20f, 30f);
			this.attackRunSpeed = 60f;
		}
	}

	[Serializable]
	public class MobCollisionProperties
	{
		public float collisionSpeedMultiplier;

		public float collisionTorqueMultiplier;

		public float mirrorBreakThreshold;

		public float backCollisionThreshold;

		/// <summary>
		/// Default multipliers and thresholds for collisions with mobs.
		/// </summary>
		public MobCollisionProperties()
		{
			this.collisionSpeedMultiplier = 10f;
			this.collisionTorqueMultiplier = 3f;
			this.mirrorBreakThreshold = 3f;
			this.backCollisionThreshold = 1.1f;
		}
	}

	[Serializable]
	public class PoliceCarProperties
	{
		public int spawnLevel;

		public Vector2 spawnIntervalRange;

		public float pursuitSpeed;

		public float pursuitStrength;

		public float spawnInterval
		{
			get
			{
				return UnityEngine.Random.Range(this.spawnIntervalRange.x, this.spawnIntervalRange.y);
			}
		}

		public PoliceCarProperties()
		{
			this.spawnLevel = 1;
			this.spawnIntervalRange = new Vector2(20f, 30f);
			this.pursuitSpeed = 1f;
			this.pursuitStrength = 1f;
		}
	}

	[Serializable]
	public class RoadBlockProperties
	{
		public int spawnLevel;

		public Vector2 spawnIntervalRange;

		/// <summary>
		/// Works the same way as the other spawnInterval properties: a new random value in
		/// spawnIntervalRange on each read.
		/// </summary>
		public float spawnInterval
		{
			get
			{
				return UnityEngine.Random.Range(this.spawnIntervalRange.x, this.spawnIntervalRange.y);
			}
		}

		public RoadBlockProperties()
		{
			this.spawnLevel = 3;
			this.spawnIntervalRange = new Vector2(20f, 30f);
		}
	}
}
