/*
 * Lifts the player car over a trampoline carried by a traffic mob and lands it again through
 * chained tweens. FixedUpdate first finds the car, then waits for the start collider to touch it.
 * StartRise tweens the car up to the end point's height, FinishTrampoline drops it back toward its
 * launch pose, and a final landing chain settles rotation and body before Reset. The flags
 * startFired, startFiredEnded, endFired and firedDown carry this sequence between frames, and
 * every tween is tagged with this object so Reset can cancel them all.
 */
using UnityEngine;
using System;
using ME;
using CarClass = DataModel.DataSpace.CarClass;

public class Trampline : MonoBehaviourExt
{
	public LBMobBehaviour mobBehaviour;
	
	public Transform root;
	
	public MECollider start;
	public MECollider end;
	
	public Transform startPoint;
	public Transform endPoint;
	public float currentSpeed;
	
	public ME.Tweener tweener;
	/// <summary>
	/// The base fall duration in seconds, which FinishTrampoline scales by weightK.
	/// </summary>
	private float speedAfterEnd = 3f;
	
	private float length;
	
	private CarController car;
	private SmoothFollow carSmooth;
	private MECollider carCollider;
	
	private float bodyAngle;
	private Quaternion firedRotation;
	private Vector3 firedPosition;
	private Vector3 firedBodyPosition;
	
	private bool startFired;
	private bool startFiredEnded;
	private bool endFired;
	private bool firedDown;

    private CarClass currentCar;

    /// <summary>
    /// Holds the Time.time of launch, from which UpdateValue reports the elapsed airtime.
    /// </summary>
    private float startDistance;

	void OnEnable()
	{
        currentCar = DataOwnerSample.DataModel.Garage.CurrentCar.Class;

		Reset();
		// The horizontal run of the ramp; dividing it by the relative speed gives the rise
		// duration.
		length = endPoint.position.x - startPoint.position.x;
	}

	void OnDisable()
    {
        if (mobBehaviour.myPoint != null)
            mobBehaviour.myPoint.isActive = true;
	}
	
	public void Reset()
	{
		// Reparents to root because StartRise detaches this object.
		transform.parent = root;
		
		startFired = false;
		startFiredEnded = false;
		endFired = false;
		firedDown = false;
		
		startDistance = 0;
		
		// Cancels every tween tagged with this object, including a landing still in progress.
		tweener.removeTweens(this);
		
		CarController.isOnTrampoline = false;
	}
	
	private void SpawnHitSparks()
	{
        // Takes a spark effect from the "VFX" pool. If the spawned object is not a ParticleSystem,
        // the cast yields null and nothing plays.
        var hitSparks = PathologicalGames.PoolManager.Pools["VFX"].Spawn(
            PlayerCarManager.GetInstance().hitSparksVFX,
            Vector3.zero,
            Quaternion.identity
        ) as ParticleSystem;
        
        if (hitSparks == null) {
            return;
        }
        
        hitSparks.transform.position = car.transform.position;
        hitSparks.transform.Rotate(0, -90, 0);
        hitSparks.Play();
	}
	
	public void FixedUpdate()
	{
		// The first call only looks up the car and its collider and follow components; the
		// sequence can start on a later step.
		if (car == null)
		{
			if (PlayerCarManager.GetInstance() == null || PlayerCarManager.GetInstance().carAvatar == null) return;
			car = CarController.GetInstance();
			carCollider = car.carCollider;
			carSmooth = car.smoothFollow;
			return;
		}

        if (CarController.isCrashing || DataOwnerSample.DataModel.RaceManager == null || DataOwnerSample.DataModel.RaceManager.CurrentRace == null)
			return;

        // The car counts as on the trampoline while its smooth follow is off. StartRise switches
        // it off and the landing chain switches it back on.
        CarController.isOnTrampoline = !carSmooth.isActive;
		// The player's speed relative to the carrying mob. For example, 30 minus 20 gives 10, so a
		// ramp length of 5 takes 0.5 s to climb.
		float speed = LBTrafficGenerator.Instance.currentCarSpeed - (mobBehaviour == null ? 0f : mobBehaviour.speed);

        if (mobBehaviour.myPoint != null)
            if (mobBehaviour.myPoint.isActive)
            {
                // Switching the point off first means the turn order runs only once per
                // activation.
                mobBehaviour.myPoint.isActive = false;
                mobBehaviour.myPoint.ForceMobsToTurn(mobBehaviour);
            }

        float duration = length / speed;
		
		if (startFired)
		{
			if (!endFired)
			{
				duration = speedAfterEnd;

                // Heavier cars fall faster: a weight of 0.4 gives 0.6 and a 1.8 s fall. Any weight
                // of 1 or more is floored to 0.1, which gives 0.3 s.
                float weightK = 1 - currentCar.Weight;

				if (weightK <= 0f)
                    weightK = 0.1f;
				
				// Runs only once, because FinishTrampoline sets endFired and later steps take the
				// else branch.
				if (startFiredEnded)
					FinishTrampoline(speed, duration, weightK);
			}
			else
			{
				if (firedDown)
				{
					firedDown = false;
					
					float amortSpeed = 0.2f;
					float minAngle = 5f;

					var startRot = car.transform.localRotation;

					var startPos = car.transform.localPosition;
					// The car lands rolled by bodyAngle clamped back into bodyClamp, since
					// FinishTrampoline chose an angle of up to three times that range.
					var endRot = Quaternion.Euler(firedRotation.eulerAngles + new Vector3(0, 0, -Mathf.Clamp(bodyAngle, carSmooth.bodyClamp.x, carSmooth.bodyClamp.y)));
					
					var extentsZ = carCollider.GetBounds().extents.z;
					// For example, a half-length of 2 at speed 10 gives a 1 s settle.
					duration = extentsZ / speed * minAngle;
					
					shaker.Shake();
					tweener.addTween(car.transform, duration, startRot, endRot).onComplete(_ => {
						tweener.addTween(car.transform, amortSpeed, endRot, firedRotation).tag(this);
                    }).ease(Ease.OutSine).tag(this);

					tweener.addTween(car.transform, duration, startPos, firedPosition).ease(Ease.OutSine).onUpdate((obj, value) => {
						UpdateValue();
                    }).onComplete(_obj => {
                        var start = carSmooth.carBody.transform.localPosition;
                        var endBodyPos = start;
                        // The body dips to -0.2, then springs back to its saved height before
                        // control returns to the smooth follow.
                        endBodyPos.y = -0.2f;

						tweener.addTween(carSmooth.carBody.transform, amortSpeed, start, endBodyPos).onUpdate((_obj2, value) => {
							UpdateValue();
						}).onComplete(_obj2 => {
							SpawnHitSparks();
							tweener.addTween(carSmooth.carBody.transform, amortSpeed, endBodyPos, firedBodyPosition).onUpdate((_obj3, value) => {
								UpdateValue();
							}).onComplete(_obj3 => {
								EndUpdateValue();
								carSmooth.isActive = true;
								Reset();
							}).tag(this);
						}).tag(this);
					}).tag(this);
				}
			}
		}
		else
		{
			if (start.Intersects(carCollider))
				StartRise(speed, duration);
		}
	}

	private void StartRise(float speed, float duration)
	{
        mobBehaviour.Brake();
        WheelBreaker.isActive = false;

        startDistance = Time.time;

		CarController.collisionDetection = false;
		
		transform.parent = null;
		
		// This launch pose is where the car returns on landing.
		firedPosition = car.transform.localPosition;
		firedRotation = car.transform.localRotation;
		
		var startRot = car.transform.localRotation;
		var endRot = start.transform.rotation;

		carSmooth.isActive = false;

		var startPosition = startPoint.position;
		startPosition.z = firedPosition.z;
		startPosition.x = firedPosition.x;

		var endPosition = endPoint.position;
		endPosition.z = firedPosition.z;
		endPosition.x = firedPosition.x;
		
		// position / speed
		float x = startPosition.x - firedPosition.x;
		float startDuration = x / speed;

		startFired = true;

		tweener.addTween(car.transform, 0.1f, startRot, endRot).tag(this);
		tweener.addTween(car.transform, startDuration, firedPosition, startPosition).onUpdate((obj, value) => {
			UpdateValue();
		}).onComplete(_ => {
			SpawnHitSparks();
			
			tweener.addTween(car.transform, duration, startPosition, endPosition).onUpdate((__obj, value) => {
                UpdateValue();
            }).onComplete(_obj => {
                CarController.collisionDetection = true;

                // Saves the body's current position for the landing chain to restore, then raises
                // the body to 0.3.
                var v = carSmooth.carBody.transform.localPosition;
                firedBodyPosition = v;
                v.y = 0.3f;
                carSmooth.carBody.transform.localPosition = v;

                startFiredEnded = true;
            }).tag(this);
		}).tag(this);
	}
	
	private void FinishTrampoline(float speed, float duration, float weightK)
	{
		var startPos = car.transform.localPosition;
		var startRot = car.transform.localRotation;
		
		var endRot = end.transform.rotation;
		Vector3 angels = endRot.eulerAngles;
		// Picks a random roll of up to three times the clamp, so a clamp of -5..5 gives -15..15
		// degrees.
		bodyAngle = UnityEngine.Random.Range(carSmooth.bodyClamp.x, carSmooth.bodyClamp.y) * 3;		
		endRot = Quaternion.Euler(angels.x, angels.y, angels.z + bodyAngle);

        // position
        endFired = true;
        var extentsZ = carCollider.GetBounds().extents.z;
        // Lowers the landing point by half-length times the sine of the pitch: extents of 2 at 30
        // degrees land 1 below the launch height.
        var angle = extentsZ * Mathf.Sin(endRot.eulerAngles.x * Mathf.Deg2Rad);
        var endPos = firedPosition - Vector3.up * angle;
		
		tweener.addTween(car.transform, duration * weightK, startRot, endRot).ease(Ease.InOutSine).tag(this);
		
		tweener.addTween(car.transform, duration * weightK, startPos, endPos).ease(Ease.InSine).onUpdate((obj, value) => {
			UpdateValue();
		}).onComplete(_ => {
            WheelBreaker.isActive = true;

			SpawnHitSparks();
			firedDown = true;
			// Calling FixedUpdate directly starts the landing chain in the same step instead of
			// waiting for the next one.
			FixedUpdate();
			SoundEffectsManager.PlaySound(SoundEffectsManager.SoundType.CarLand, transform.position);
		}).tag(this);
	}

	private void EndUpdateValue()
	{
        if (DataOwnerSample.DataModel.RaceManager.CurrentRace != null)
        {
            float time = Time.time - startDistance;
            // Once the landing finishes, also records the airtime with the current race.
            MERegisterEventUI.UpdateTime(MEMapInfo.Mission.Complexity.Task.Id.PointsSpringboards, time); 
            DataOwnerSample.DataModel.RaceManager.CurrentRace.RegisterSpringboard(time);
        }
    }

    private void UpdateValue()
    {
        if (DataOwnerSample.DataModel.RaceManager.CurrentRace != null)
        {
            float time = Time.time - startDistance;
            MERegisterEventUI.UpdateTime(MEMapInfo.Mission.Complexity.Task.Id.PointsSpringboards, time);
        }
    }
}
