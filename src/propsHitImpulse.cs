/*
 * Pushes a prop away once it is hit: it spawns an effect, plays a sound, and for 2 seconds moves
 * and spins the prop on each tween update. Awake saves the local pose, and OnEnable restores it
 * and re-arms the hit, so a reused prop starts fresh.
 */
using UnityEngine;
using System;

using PathologicalGames;

public class propsHitImpulse : MonoBehaviour {
	
	public SoundEffectsManager.SoundType hitSound = SoundEffectsManager.SoundType.ObstacleHit;
	public GameObject effectPrefab;

	public Vector3 impulse;

	// Impulse and angular impulse after hit:
	public Vector3 angularImpulse;
	public Vector3 force;
	
	// position for effect:
	public Vector3 effectRotation = Vector3.zero;
	
	bool isHit = false;
	
	Vector3 startPosition;
	Quaternion startRotation;
	
	private void Awake(){
		startPosition = transform.localPosition;
		startRotation = transform.localRotation;
	}

	void OnEnable()
	{
		transform.localPosition = startPosition;
		transform.localRotation = startRotation;
		
		isHit = false;
	}
	
	public void Hit(GameObject other){
		
		if (isHit)
			return;
			
		isHit = true;
		if(effectPrefab != null){
			Transform effect = PoolManager.Pools["VFX"].Spawn(effectPrefab.transform, gameObject.transform.position, Quaternion.identity);
			if(effect!=null){
				effect.Rotate (effectRotation);
				// Each hit effect goes back to the VFX pool after 2 seconds.
				TweenerGlobal.instance.addTween<Transform>(effect, 2f, 0f, 0f).onComplete(Despawn);
			}
		}
        
		SoundEffectsManager.PlaySound(hitSound, transform.position);
		ApplyImpulse(other);
	}


	static void Despawn(Transform target)
	{
		if (target != null && PoolManager.Pools.ContainsKey("VFX")) 
			PoolManager.Pools ["VFX"].Despawn(target);
	}
	
	void ApplyImpulse(GameObject other)
	{
		// otherPosition.z as direction for impulseZ:
		float differenceZ = (other.transform.position - transform.position).z;
		
		Vector3 resultingImpulse = impulse;
		// The y component is scaled by a random factor in [0.7, 2), so y = 10 gives 7 to just
		// under 20.
		resultingImpulse.y = impulse.y + impulse.y*UnityEngine.Random.Range(-0.3f, 1f);
		// The z component comes from the distance along z, times 10, clamped to 5..20, and
		// impulse.z is ignored. For example, a distance of 0.3 gives 5 and 1.2 gives 12.
		resultingImpulse.z = Mathf.Clamp(Mathf.Abs(differenceZ)*10, 5, 20);
		
		resultingImpulse *= Time.fixedDeltaTime;
		// The sign of differenceZ sets the spin direction, and a larger z offset spins faster.
		Quaternion angularVelocity = Quaternion.Euler(differenceZ*angularImpulse*UnityEngine.Random.Range(0.8f, 3f)*Time.fixedDeltaTime);
		
		float hitTime = 2f;
		
		// Both the impulse and the spin are added again on every tween update for 2 seconds.
		TweenerGlobal.instance.addTween<Transform>(transform, hitTime, 0f, 0f).
			onUpdate((Transform self, float value) => {
				if (self == null) return;
				
				self.position+=resultingImpulse;
				self.rotation*=angularVelocity;		
			}).tag(this);
	}
}
