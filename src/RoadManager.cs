using PathologicalGames;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Script managing road tile spawning process.
/// Constantly moves tiles toward "player" and spawns new ones.
/// </summary>

public class RoadManager : MonoBehaviour
{
	/// <summary>
	/// Tiles are spawned from these in turn.
	/// </summary>
	public List<GameObject> prefabs;
	List<GameObject> road_prefabs;
	public Vector3 direction;
	// Minimal EndLocator position when new tile should be spawned.
	public float endLocatorMinimalPosition;

	int i;
	RoadTile lastTile;

	void Start ()
	{
		road_prefabs = new List<GameObject>(10);

		// Spawn new tile
		road_prefabs.Add(PoolManager.Pools["RoadTiles"].Spawn(prefabs[0].transform, transform.position, transform.rotation).gameObject);
		
		// Spawn new tile at the end of the first one
		GameObject newTile = PoolManager.Pools["RoadTiles"].Spawn(prefabs[0].transform, road_prefabs[0].GetComponent<RoadTile>().endLocator.transform.position, road_prefabs[0].GetComponent<RoadTile>().endLocator.transform.rotation).gameObject;
		road_prefabs.Add(newTile);
		
		// Set new tile as last one (it have end locator)
		lastTile = newTile.GetComponent<RoadTile>();
	}
	
	void Update ()
	{
		foreach (var prefab in road_prefabs)
		{
			prefab.transform.Translate(direction*LBTrafficGenerator.Instance.currentCarSpeed*Time.deltaTime);
			RoadTile script = prefab.GetComponent<RoadTile>();
			// A tile is recycled once its end passes the minimal x position. The new tile joins at
			// the last tile's end so the road stays continuous.
			if (script.endLocator.position.x < endLocatorMinimalPosition)
			{
				// The return after changing the list ends the foreach before it can throw on
				// modification. Only one tile is recycled per frame, and tiles later in the list
				// do not move this frame.
				road_prefabs.Remove(prefab);
				i++;
				i = i%prefabs.Count;
                PoolManager.Pools["RoadTiles"].Despawn(prefab.transform);

                GameObject newTile = PoolManager.Pools["RoadTiles"].Spawn(prefabs[i].transform, lastTile.endLocator.transform.position, lastTile.endLocator.transform.rotation).gameObject;
				road_prefabs.Add(newTile);

                lastTile = newTile.GetComponent<RoadTile>();
                return;
			}
		}
	}
}
