// Stand-in for PoolManager's SpawnPool: Spawn reuses a despawned instance of the prefab, or
// instantiates one under the pool, and activates it; Despawn deactivates it and keeps it for reuse.
// A spawned particle system goes back to the pool by itself once it has finished. The pool is
// known by poolName (the object's name when empty); its prefabs by name are the ones listed in
// prefabList plus every prefab spawned through it.
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace PathologicalGames
{
	public class SpawnPool : MonoBehaviour
	{
		public string poolName = "";

		public List<Transform> prefabList = new List<Transform>();

		public readonly PrefabsDict prefabs = new PrefabsDict();

		readonly Dictionary<Transform, Transform> prefabOf = new Dictionary<Transform, Transform>();
		readonly List<Transform> spawned = new List<Transform>();
		readonly Dictionary<Transform, List<Transform>> despawned = new Dictionary<Transform, List<Transform>>();

		void Awake()
		{
			if (string.IsNullOrEmpty(poolName))
				poolName = gameObject.name;
			foreach (Transform prefab in prefabList)
				prefabs[prefab.name] = prefab;
			PoolManager.Pools[poolName] = this;
		}

		void OnDestroy()
		{
			SpawnPool pool;
			if (PoolManager.Pools.TryGetValue(poolName, out pool) && pool == this)
				PoolManager.Pools.Remove(poolName);
		}

		public Transform Spawn(Transform prefab, Vector3 pos, Quaternion rot)
		{
			if (!prefabs.ContainsKey(prefab.name))
				prefabs[prefab.name] = prefab;

			Transform inst = null;
			List<Transform> free;
			if (despawned.TryGetValue(prefab, out free))
			{
				// Instances destroyed while despawned are dropped.
				while (free.Count > 0 && inst == null)
				{
					inst = free[free.Count - 1];
					free.RemoveAt(free.Count - 1);
				}
			}
			if (inst == null)
			{
				inst = (Transform)Instantiate(prefab, pos, rot);
				inst.name = prefab.name;
				inst.parent = transform;
				prefabOf[inst] = prefab;
			}
			inst.position = pos;
			inst.rotation = rot;
			inst.gameObject.SetActive(true);
			spawned.Add(inst);
			return inst;
		}

		public Transform Spawn(string prefabName, Vector3 pos, Quaternion rot)
		{
			return Spawn(prefabs[prefabName], pos, rot);
		}

		public ParticleSystem Spawn(ParticleSystem prefab, Vector3 pos, Quaternion rot)
		{
			Transform inst = Spawn(prefab.transform, pos, rot);
			ParticleSystem ps = inst.GetComponent<ParticleSystem>();
			StartCoroutine(DespawnWhenDone(ps));
			return ps;
		}

		public void Despawn(Transform instance)
		{
			if (!spawned.Remove(instance))
				return;
			Transform prefab = prefabOf[instance];
			List<Transform> free;
			if (!despawned.TryGetValue(prefab, out free))
				despawned[prefab] = free = new List<Transform>();
			free.Add(instance);
			instance.gameObject.SetActive(false);
		}

		IEnumerator DespawnWhenDone(ParticleSystem ps)
		{
			Transform inst = ps.transform;
			// The caller plays it after Spawn returns.
			yield return null;
			float end = Time.time + ps.duration + ps.startLifetime;
			while (ps != null && ps.IsAlive(true) && (ps.loop || Time.time < end))
				yield return null;
			if (ps != null)
				Despawn(inst);
		}
	}

	public class PrefabsDict : Dictionary<string, Transform>
	{
	}
}
