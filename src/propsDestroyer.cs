/*
 * Destroys a prop once. The first OnHit marks it destroyed, spawns a rotated effect from the VFX
 * pool, plays its particles, returns it to the pool after 2 seconds, and plays a sound. Further
 * hits are ignored until the object is enabled again.
 */
using UnityEngine;

using PathologicalGames;

public class propsDestroyer : MonoBehaviour {
	
	public SoundEffectsManager.SoundType destructionSound;
	
	public GameObject effectPrefab;
	
	public bool destroyed = false;
	
	// position for effect:
	public Vector3 effectRotation = Vector3.zero;
	
	public bool needDespawn = true;
	
	public void OnEnable(){
		destroyed = false;
	}


	public void OnHit(Collider other = null)
	{
		if (destroyed)
			return;
		
		destroyed = true;
		
		
		if(effectPrefab != null)
		{
			Transform effect = PoolManager.Pools["VFX"].Spawn(effectPrefab.transform, gameObject.transform.position, Quaternion.identity);
			if (effect != null)
			{
				effect.Rotate (effectRotation);
				
				// Only one despawn tween per destroyer stays pending.
				TweenerGlobal.instance.removeTweens(this);
				TweenerGlobal.instance.addTween<Transform>(effect, 2f, 0f, 0f).onComplete(Despawn)
				     .tag(this);
				
				effect.GetComponent<ParticleSystem>().Play();
			}
		}
        
		SoundEffectsManager.PlaySound(destructionSound, transform.position);
	}
	
	static void Despawn(Transform target)
	{
		// Nothing is despawned if the target is gone or the VFX pool is missing.
		if (target != null && PoolManager.Pools.ContainsKey("VFX")) 
			PoolManager.Pools ["VFX"].Despawn(target);
	}
	
	public void Init()
	{
		throw new System.SystemException();
	}
	
}
