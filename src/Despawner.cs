using System.Collections;
using PathologicalGames;
using UnityEngine;

/// <summary>
/// Returns its object to the pool poolName after time seconds, then removes itself. A traffic
/// car goes back through the traffic generator when needTrafficGeneratorEvent is set.
/// </summary>
public class Despawner : MonoBehaviour
{
	public string poolName;
	public float time;
	public bool needTrafficGeneratorEvent;

	IEnumerator Start()
	{
		yield return new WaitForSeconds(time);
		LBMobBehaviour mob = GetComponent<LBMobBehaviour>();
		if (needTrafficGeneratorEvent && mob != null && LBTrafficGenerator.Instance != null)
		{
			LBTrafficGenerator.Instance.DespawnMob(mob);
		}
		else
		{
			PoolManager.Pools[poolName].Despawn(transform);
		}
		Destroy(this);
	}
}
