/*
 * Checks every physics step whether this prop's collider intersects the player's car collider, and
 * reacts according to its Behavior. The start of a contact calls BoundEnter once and its end calls
 * BoundExit. Tutorial behaviors also raise onCollisionWithCar on every step of contact. Fatal
 * props play a crash cinematic and then crash the car. A FRONTFATAL_STAYOUT prop crashes the car
 * only when the hit is not a front hit; otherwise it clamps the camera follow until the contact
 * ends. Intersection with the traffic bot is checked separately.
 */
using UnityEngine;
using System;



public class propsCollisionDetection : MonoBehaviour
{
	/// <summary>
	/// This is invoked on every physics step of car contact, but only for the TUTORIAL_STAYABLE and
	/// TUTORIAL_DESTROYABLE behaviors.
	/// </summary>
	public Action<propsCollisionDetection> onCollisionWithCar;
	
	public enum Behavior { FATAL, DESTROYABLE, FRONTFATAL_IMPULSE, FRONTFATAL_STAYOUT, CUSTOM, TUTORIAL_STAYABLE, TUTORIAL_DESTROYABLE }
	
	public propsHitImpulse hitImpulse;
	public propsDestroyer pDestroyer;
	
	public Behavior propsBehaviour;
	public bool customEvent;
	
	/// <summary>
	/// Available from the inspector context menu, this fills both references from components on
	/// this GameObject.
	/// </summary>
	[ContextMenu("Hook components")]
	void HookComponents()
	{
		hitImpulse = GetComponent<propsHitImpulse>();
		pDestroyer = GetComponent<propsDestroyer>();
	}
	
	public ME.MECollider meCollider;
	private PlayMakerFSM commonStateFsm;
	
	void Start()
	{
		if (commonStateFsm == null)
			commonStateFsm = PlayerCarManager.GetInstance().CommonStateFsm;
		
		// Start needs a PlayerCarManager instance, because the car collider is cached here.
		carCollider = PlayerCarManager.GetInstance().GetCollider();
	}
	
	/// <summary>
	/// This is updated only on steps without contact, so on the first contact step BoundEnter gets
	/// the zIntersection from the step just before.
	/// </summary>
	ME.MEMath.Bounds.HitInfo lastHitInfo;
	private ME.MECollider carCollider;
	bool hasCollided = false;
	
	void OnEnable()
	{
		hasCollided = false;
	}
	
	void FixedUpdate()
	{
		// No checks run once the player car has crashed.
		if (PlayerCarManager.GetInstance().crashed)
			return;
		
		CheckCollision();
	}
	
	[ContextMenu("CheckCollision")]
	void CheckCollision()
	{
		if (!CarController.collisionDetection)
			return;
		
		ME.MEMath.Bounds.HitInfo nextHitInfo = new ME.MEMath.Bounds.HitInfo();
		
		if (meCollider.Intersects(carCollider, ref nextHitInfo))
		{
			if (propsBehaviour == Behavior.TUTORIAL_STAYABLE || propsBehaviour == Behavior.TUTORIAL_DESTROYABLE)
			{
				if (onCollisionWithCar != null)
					onCollisionWithCar(this);
			}
			// hasCollided makes BoundEnter fire on the first frame of contact and BoundExit on the
			// frame it ends.
			if (!hasCollided)
			{
				hasCollided = true;
			
				// The previous step's zIntersection becomes frontCollision.
				BoundEnter(lastHitInfo.zIntersection, nextHitInfo.collisionPoint);
			}
		}
		else
		{
			if (hasCollided)
			{
				hasCollided = false;
				
				BoundExit();
			}
			
			lastHitInfo = nextHitInfo;
		}
		
		// The bot check runs after the car check on every step, whether or not the car touched the
		// prop.
		if (LBTrafficGenerator.Instance == null)
			return;
		LBBotBehaviour actualBot = LBTrafficGenerator.Instance.botInScene;
		if (actualBot == null)
			return;

		if (meCollider.Intersects(actualBot.meCollider, ref nextHitInfo))
		{
			if (!hasCollided)
			{
				hasCollided = true;
			}
			
			// A bot only destroys DESTROYABLE props. FATAL and FRONTFATAL_STAYOUT props just log a
			// warning.
			switch(propsBehaviour)
			{
				case Behavior.DESTROYABLE:
					if (pDestroyer != null)
						pDestroyer.OnHit();
					break;
				case Behavior.FATAL:
				case Behavior.FRONTFATAL_STAYOUT:
					Debug.LogWarning("Bot Fatal");
					break;
			}
			// When customEvent is set, a bot hit also destroys the prop and pushes it away from
			// the bot.
			if (!customEvent)
				return;
				
			if (pDestroyer != null)
				pDestroyer.OnHit();
				
			// hitImpulse is checked for null here, as in BoundEnter.
			if (hitImpulse != null)
				hitImpulse.Hit(actualBot.meCollider.gameObject);
		}
	}
	
	void BoundEnter(bool frontCollision, Vector3 collisionPoint)
	{
		switch(propsBehaviour)
		{
			case Behavior.DESTROYABLE:
				if (pDestroyer != null)
					pDestroyer.OnHit();
				else
					Debug.LogError("propsDestroyer not set in DESTROYABLE prop: " + gameObject.name);
				
				break;
			// The cinematic runs first. After it, the car crashes against this prop, and the crash
			// callback destroys the prop (when it has a destroyer) and sends CrashEvent.
			case Behavior.FATAL:
				CrashCinematic(delegate
				   {
					CarController.GetInstance().Crash(gameObject, 0f, delegate
					{
						if (pDestroyer != null)
							pDestroyer.OnHit();
						
						commonStateFsm.SendEvent("CrashEvent");
					});
				}, collisionPoint);
				
				break;
			// With no front contact the car crashes and its collider is re-parented under this
			// prop. With front contact, the camera follow is clamped at the car's current z on one
			// side, and the return skips the customEvent handling.
			case Behavior.FRONTFATAL_STAYOUT:
		        if(!frontCollision)
		        {
		        	CrashCinematic(delegate
			        {
			            CarController.GetInstance().Crash(gameObject, 0f, delegate
				        {
                			commonStateFsm.SendEvent("CrashEvent");
 				            carCollider.transform.parent = transform;
				        });
		            }, collisionPoint);
		        }
		        else
		        {
		            // The prop counts as on the right when its bounds centre has a larger z than
		            // the car.
		            bool isRight = meCollider.GetBounds().center.z > carCollider.transform.position.z;

		            CarController carController = CarController.GetInstance();
		            SmoothFollow smoothFollow = carController.smoothFollow;
		            if (!isRight)
		                smoothFollow.clampRight(carController.transform.position.z);
		            else
		                smoothFollow.clampLeft(carController.transform.position.z);
		            
		            return;
		        }
		        break;
		}
				
		// For the other behaviors, customEvent adds destruction and an impulse. A DESTROYABLE prop
		// reaches OnHit twice here, and the destroyed flag makes the second call do nothing.
		if (!customEvent)
			return;
			
		if (pDestroyer != null)
			pDestroyer.OnHit();
				
		if (hitImpulse != null)
			hitImpulse.Hit(carCollider.gameObject);
	}
	
	/// <summary>
	/// Only FRONTFATAL_STAYOUT had a clamp to release.
	/// </summary>
	void BoundExit()
	{
		if (propsBehaviour == Behavior.FRONTFATAL_STAYOUT)
		{
			CarController.GetInstance().smoothFollow.declamp();
		}
	}

	void CrashCinematic(System.Action onCompleted, Vector3 collisionPoint)
	{
        var carBounds = carCollider.GetBounds();
        // The crash side is right when the prop's centre has a larger z than the car's centre.
        bool isRight = carBounds.center.z < meCollider.GetBounds().center.z;
        
        shaker.ShowCrash(collisionPoint, isRight, false, 2f, onCompleted);
	}
}
