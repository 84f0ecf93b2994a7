/*
 * Spawns roadside props from the "Propses" pool on per-entry timers while isActive is set. Each
 * frame Update adds the frame time to every Props entry's timer. When a timer reaches frequency it
 * is reset and, if the entry is active, one object is spawned according to the entry's type, with
 * i as a per-entry cursor. Spawned objects carrying propsMover are then initialised.
 */
using UnityEngine;
using System.Collections.Generic;
using PathologicalGames;

/// <summary>
/// It generate props from street to street, so the road changes constantly
/// </summary>
public class PropsGenerator : MonoBehaviour {
	
	public bool isActive;
	public Transform trafficHolder;
	public List<Props> mProps;
	public float distance = 500;
	
	public List<GameObject> globalPrefabs;
	
	void Update () {
		if(!isActive)
			return;

		float delta = Time.deltaTime;
		foreach( Props p in mProps ){
			p.timer += delta;
			Transform obj = null;
			// The timer resets to 0 instead of subtracting frequency, so each entry spawns at most
			// once per frame and surplus time is dropped; inactive entries still reset.
			if( p.timer >= p.frequency ){
				p.timer = 0;
				if(!p.isActive)
					continue;
				if(p.type == Props.PropsSpawnOption.GLOBAL){
					obj = PoolManager.Pools["Propses"].Spawn(p.prefab.transform, transform.position, transform.rotation);
					if(obj){
						// Global props spawn at the generator's pose, turned -90 degrees about Y.
						obj.Rotate(new Vector3(0,-90,0));
					}
				}else if(p.type == Props.PropsSpawnOption.TWOSIDED_GLOBAL){
					// i toggles between 0 and 1, so spawns alternate between prefab and
					// rightSidePrefab.
					if(p.i == 0){
						obj = PoolManager.Pools["Propses"].Spawn(p.prefab.transform, transform.position, transform.rotation);
						p.i = 1;
					}else{
						obj = PoolManager.Pools["Propses"].Spawn(p.rightSidePrefab.transform, transform.position, transform.rotation);
						p.i = 0;
					}
					if(obj){
						obj.Rotate(new Vector3(0,-90,0));
					}
				}else if(p.type == Props.PropsSpawnOption.ORDERED){
					GameObject g = p.orderPrefabs[p.i];
					if(g != null){
						obj = PoolManager.Pools["Propses"].Spawn(g.transform, transform.position, transform.rotation);
						// Cycles through orderPrefabs; with 3 entries, i runs 0, 1, 2, 0.
						p.i = (p.i+1)%p.orderPrefabs.Count;
						if(obj){
							obj.Rotate(new Vector3(0,-90,0));
						}
					}
				}else{
					// i advances before use: with two spawn points and i at 0, the first spawn
					// uses point 1, which takes rightSidePrefab when one is set.
					p.i++;
					p.i = p.i%p.spawnPoints.Count;
					if(p.rightSidePrefab != null && p.i == 1){
						obj = PoolManager.Pools["Propses"].Spawn(p.rightSidePrefab.transform, p.spawnPoints[p.i].transform.position, p.spawnPoints[p.i].transform.rotation);
					}else{
						obj = PoolManager.Pools["Propses"].Spawn(p.prefab.transform, p.spawnPoints[p.i].transform.position, p.spawnPoints[p.i].transform.rotation);
					}
				}

				if(obj == null)
					continue;

				propsMover pmover = obj.gameObject.GetComponent<propsMover>();
				if(pmover){
					pmover.Init();	
				}
			}
		}
	}
	
	/// <summary>
	/// Editor menu action that spawns globalPrefabs[0] into the Enemies pool at the generator's
	/// pose.
	/// </summary>
	[ContextMenu("spawn!")]
	public void generate_test(){
		GenerateGlobal(globalPrefabs[0]);
	}
	
	
	
	private void iteratePool(GameObject prefab = null){
		GenerateGlobal(prefab);
	}
	
	private void GenerateGlobal(GameObject prefab){
		PathologicalGames.PoolManager.Pools["Enemies"].Spawn(prefab.transform, transform.position, transform.rotation);
	}
	
	/// <summary>
	/// Props class for handling spawn options.
	/// </summary>
	[System.Serializable]
	public class Props{
		public enum PropsSpawnOption{
			DOUBLESIDED,
			ONEBYONE,
			GLOBAL,
			TWOSIDED_GLOBAL,
			ORDERED
		}
		/// <summary>
		/// Cursor whose meaning depends on type: a side toggle, an order index or a spawn point
		/// index.
		/// </summary>
		[HideInInspector] public int i;
		public GameObject prefab;
		public GameObject rightSidePrefab;
		public List<GameObject> orderPrefabs;
		public bool isActive = true;
		public bool isRegular;
		public PropsSpawnOption type = PropsSpawnOption.ONEBYONE;
		public List<Transform> spawnPoints;
		public float frequency = 0.3f;
		[HideInInspector] public float timer;
	}
}
