/*
 * Moves a traffic car along X each frame at the player's speed from the generator minus its own
 * speed, tracks the distance covered, and asks the generator to despawn it once past
 * despawnDistance. After 200 units the car may change to a neighbouring lane of its SpawnPoint: it
 * moves its registration to that point and tweens its Z, speed and a yaw wobble, and
 * OnTurnComplete resets that state. Crash and Brake tween speed downward. Tweens started here are
 * tagged with this object, so Init, Brake and OnTurnComplete can cancel them together.
 */
using UnityEngine;

using Holoville.HOTween;

using ME;

public class LBMobBehaviour : MonoBehaviourExt 
{
	/// <summary>
	/// Static, so clearing it freezes every mob's Update at once.
	/// </summary>
	public static bool canMove = true;

	public string poolName = "LBMobsPool";
	public float speed = 50f;
	private float brakeDuration = 3f;
	
	public bool isAlive = true;
	public float despawnDistance = 450f;
	public bool canTurn = true;
	public bool isDestroyable = true;
	
	public bool isTouched = false;
	
	public bool skipDispawn = false;
	
	/// <summary>
	/// Defaulting to empty delegates lets the events be invoked without null checks.
	/// </summary>
	public static System.Action<LBMobBehaviour> OnMirrorHit 	= delegate(LBMobBehaviour a) { };
	public static System.Action<LBMobBehaviour> OnCrash 		= delegate(LBMobBehaviour a) { };
	public static System.Action<LBMobBehaviour> OnDespawn 		= delegate(LBMobBehaviour a) { };
	
	private SpawnPoint.TurnType side = SpawnPoint.TurnType.NO_TURN;
	
	
	public SpawnPoint myPoint;
	public Transform brakeLight;
	
	public TurnLight turnLightRight;
	public TurnLight turnLightLeft;
	
	public ME.MECollider meCollider;
	public mobsCollisionDetection collisionDetecton;
		
	//Temp variables;
	public float turnFromZ  = 0f;
	
	public bool tutorialCar = false;
	
	protected LBTrafficGenerator generator;
	
	protected bool _turning = false;
	protected bool turned = false;
	
	protected Holoville.HOTween.Tweener turnTweener;
	protected Holoville.HOTween.Tweener turnTweenerRot;
	
	protected float distance = 0f;
	
	/// <summary>
	/// Captured in OnEnable so Init can put canTurn back after a turn or outside code changed it.
	/// </summary>
	private bool initialCanTurn = false;
	
	private void OnEnable()
	{
		isMirrorHit = false;
		
		isTouched = false;
		
		isAlive = true;
		
		initialCanTurn = canTurn;
	}
	
	private void OnDisable()
	{
		isTouched = false;
		isAlive = true;
	}
	
	private void Start()
	{
		if (meCollider == null)
		{
			meCollider = GetComponent<ME.MECollider>();
		}
		
		checkBounds = new ME.MEMath.Bounds();
		checkBounds.transform = transform;
		
		Init();
	}
	
	private ME.MEMath.Bounds checkBounds;
	
	public void Init()
	{
		isAlive = true;
		distance = 0f;
		turned = false;
		_turning = false;
		canTurn = initialCanTurn;
		isTouched = false;
		
		generator = LBTrafficGenerator.Instance;
		
		// Strips helper components that may have been attached earlier and returns the collider to
		// trigger mode.
		Destroy(GetComponent<counterTurnJump>());
		Destroy(GetComponent<Despawner>());
		if (collider != null)
		{
			collider.isTrigger = true;
		}
		
		// Cancels any tween tagged with this car, so a leftover turn or brake cannot keep writing
		// speed or turnFromZ.
		TweenerGlobal.instance.removeTweens(this);
		
		if (turnLightLeft != null)
		{
			turnLightLeft.Stop();
		}
		
		if (turnLightRight != null)
		{
			turnLightRight.Stop();
		}
		
		if (brakeLight != null)
		{
			brakeLight.gameObject.SetActive(false);
		}
	}
	
	/// <summary>
	/// Shared tween callback; the null check covers a tween that outlives its car.
	/// </summary>
	private static void SetSpeed(LBMobBehaviour self, float value)
	{
		if (self != null)
		{
			self.speed = value;
		}
	}
	public void Crash()
	{
		isAlive = false;
		
		// Drops speed to a third over 0.2 s, e.g. 60 to 20.
		TweenerGlobal.instance.addTween<LBMobBehaviour>(this, 0.2f, speed, speed / 3f)
			.ease(Ease.InSine)
			.onUpdate(SetSpeed)
			.tag(this);

		OnCrash(this);
		
		Vector3 pos = transform == null ? Vector3.zero : transform.position;
		SoundEffectsManager.PlaySound(SoundEffectsManager.SoundType.CarCrash, pos);
	}
	
	void Update () 
	{
		if (tutorialCar)
		{
			return;
		}
		
		if (!canMove)
		{
			return;
		}
		
		// Indestructible cars clear isTouched after about 0.3 s of accumulated frame time, so they
		// can register a touch again.
		if (!isDestroyable && isTouched)
		{
			if (touchDelay > 0.3f)
			{
				isTouched = false;
				touchDelay = 0f;
			}
			else
			{
				touchDelay += Time.deltaTime;
			}
		}
		DoDrive();
	}
	
	protected virtual void DoDrive()
	{
		Transform meTransform = transform;
		
		// Relative step, e.g. player 100, mob 50, delta 0.02 gives pos.x 1: X falls by 1 and
		// distance grows by 1; a mob faster than the player makes both go the other way.
		Vector3 pos = new Vector3(generator.currentCarSpeed - speed,0f,0f);
		
		pos.x *= TimeController.deltaTime;
			
		// Compares the distance from before this frame's step, and the car still moves this frame
		// after DespawnMob is called.
		if (distance > Mathf.Abs(despawnDistance) && !skipDispawn)
		{
			generator.DespawnMob(this);
		}
		meTransform.position -= pos;
		
		distance += pos.x;
		
		// Cars without a spawn point drive straight and never turn.
		if (myPoint == null)
		{
			return;
		}
	
		checkBounds.needsFastPartsUpdate = true;
		checkBounds.needsSlowPartsUpdate = true;

		
		DoTurn();
	}
	
	public bool isMirrorHit = false;
	/// <summary>
	/// Turns without the probability roll; if no turn is under way afterwards, the car brakes to a
	/// stop instead.
	/// </summary>
	public void ForceTurn()
	{
		if (!DoTurn(true))
		{
			Brake();
		}
	}
 	
	
	/// <summary>
	/// Runs every frame from DoDrive: the first block starts at most one turn, and later frames
	/// only copy turnFromZ into the position. Returns whether a turn is in progress.
	/// </summary>
	public bool DoTurn(bool forceTurn = false)
	{		
		if (!canTurn || myPoint.allowedTurn == SpawnPoint.TurnType.NONE)
		{
			return false;
		}
			
		if (!turned && !_turning && distance > 200f)
		{
			side = myPoint.allowedTurn;
			if (side == SpawnPoint.TurnType.BOTH)
			{
				// Values 0 to 4 of 0 to 9 pick left, so each side has even odds.
				side = Random.Range(0, 10) < 5 ? SpawnPoint.TurnType.LEFT_TURN : SpawnPoint.TurnType.RIGHT_TURN;
			}
			
			SpawnPoint turningPoint = side == SpawnPoint.TurnType.LEFT_TURN ? myPoint.leftPoint : myPoint.rightPoint;
			
			if (turningPoint == null || !turningPoint.isActive)
			{
				return false;
			}
			
			// turnProbability acts as a percent, e.g. 30 passes for rolls 0 to 29. A declined roll
			// sets turned, so the car rolls only once.
			bool shouldTurn = forceTurn || (Random.Range(0, 100) < generator.turnProbability);
			
			if (!shouldTurn)
			{
				turned = true;
				return false;
			}
			
			_turning = true;
			turnFromZ = transform.position.z;
			
			// Shifts the car's Z by the gap between the two spawn points, keeping its offset
			// within the lane.
			Vector3 toPosition  = transform.position 
									+ new Vector3(0f, 0f, turningPoint.transform.position.z - myPoint.transform.position.z);
			
			TurnLight turnLight = (side == SpawnPoint.TurnType.LEFT_TURN) ? turnLightLeft : turnLightRight;
			Vector3 angle = (side == SpawnPoint.TurnType.LEFT_TURN) ? new Vector3(0f,10f,0) : new Vector3(0f,-10f,0);
			
			
			float toSpeed = turningPoint.lineSpeed;
			myPoint.RemoveExistingCar(this);
			myPoint = turningPoint;
			myPoint.AddExistingCar(this);
			
			if (turnLight != null)
			{
				turnLight.Play();
			}
			
			// The brake light shows only when the target lane is slower.
			if (toSpeed < (float)speed && brakeLight != null)
			{
				brakeLight.gameObject.SetActive(true);
			}
			
			var tweener = TweenerGlobal.instance;
			
			
			// Over 2 s this writes turnFromZ, which the block below applies. On completion
			// OnTurnComplete cancels the other tagged tweens.
			tweener.addTween<LBMobBehaviour>(this, 2f, turnFromZ, toPosition.z)
				.onUpdate(delegate(LBMobBehaviour self, float value)
				{
					if (self == null)
					{
						return;
					}
					
					self.turnFromZ = value;
				})
				.ease(Ease.InOutSine)
				.onComplete(delegate(LBMobBehaviour self)
				{
					OnTurnComplete();
				})
				.tag(this);
			
			tweener.addTween<LBMobBehaviour>(this, 2f, speed, toSpeed)
				.onUpdate(SetSpeed)
				.ease(Ease.InOutSine)
				.tag(this);
			
			Quaternion from = transform.rotation;
			// Left yields -10 degrees of yaw. It eases out over 1 s and back over 1 s, matching
			// the 2 s lane change.
			Quaternion to = from * Quaternion.Euler(-angle);
			
		    tweener.addTween(transform, 1f, from, to)
			   .ease(Ease.InOutSine)
     		   .tag(this)
			   .onComplete(delegate(Transform self)
				{
					if (self == null)
					{
						return;
					}
					
					tweener.addTween(self.transform, 1f, to, from)
						.ease(Ease.InOutSine)
						.tag(this);
				});
		}
		
		if (_turning)
		{
			Vector3 pos = transform.position;
			pos.z = turnFromZ;
			transform.position = pos;
		}
		
		return _turning;
	}
	
	/// <summary>
	/// Removing the tagged tweens first also stops any turn in progress, then speed falls to zero
	/// over brakeDuration.
	/// </summary>
	public void Brake()
	{
		TweenerGlobal.instance.removeTweens(this);
		
		TweenerGlobal.instance.addTween<LBMobBehaviour>(this, brakeDuration, speed, 0f)
			.onUpdate(SetSpeed)
			.tag(this);
	}
	
	/// <summary>
	/// Returns false if the next point is missing, inactive or already locked for this side.
	/// Otherwise it sizes checkBounds to the car with doubled depth, offset by the lane gap, and
	/// locks the next point for the opposite side.
	/// </summary>
	private bool CheckTrafficHole(SpawnPoint nextPoint)
	{
		if (nextPoint == null || !nextPoint.isActive || nextPoint.turnLock == side)
		{
			return false;
		}
		
		var bounds = meCollider.GetBounds();
		
		checkBounds.additionalPosition = new Vector3(nextPoint.transform.position.z - myPoint.transform.position.z, 0f, 0f);
		checkBounds.additionalScale = new Vector3(bounds.size.x, bounds.size.y, bounds.size.z * 2f);
		
		nextPoint.turnLock = side == SpawnPoint.TurnType.LEFT_TURN ? SpawnPoint.TurnType.RIGHT_TURN : SpawnPoint.TurnType.LEFT_TURN;
		
		return true;
	}
	
	/// <summary>
	/// Setting turned stops any further turn this life. It also releases the new point's lock.
	/// </summary>
	public virtual void OnTurnComplete()
	{
		if (myPoint == null)
		{
			return;
		}
		turned = true;
		_turning = false;
		
		TweenerGlobal.instance.removeTweens(this);
		
		if (turnLightLeft != null)
		{
			turnLightLeft.Stop();
		}
		
		if (turnLightRight != null)
		{
			turnLightRight.Stop();
		}
		
		if (brakeLight != null)
		{
			brakeLight.gameObject.SetActive(false);
		}
		
		myPoint.turnLock = SpawnPoint.TurnType.NONE;
	}
	
	public float GetDistance()
	{
		return distance;
	}
	private float touchDelay = 0f;
	/// <summary>
	/// Editor view of checkBounds as a cyan wire box.
	/// </summary>
	private void OnDrawGizmos()
	{
		if (checkBounds == null)
			return;
		
		checkBounds.UpdateFastCheckParts();
		checkBounds.UpdateSlowCheckParts();
		Gizmos.matrix = Matrix4x4.TRS(checkBounds.center, checkBounds.rotation, Vector3.one);
			
		Gizmos.color = Color.cyan;
		Gizmos.DrawWireCube(Vector3.zero, checkBounds.size);
	}
}
