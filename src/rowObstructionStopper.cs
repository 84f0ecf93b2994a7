/*
 * While enabled, turns off the traffic spawn points whose index is flagged in rows and calls
 * ForceMobsToTurn on each. On disable it reactivates every spawn point, flagged or not. Both steps
 * do nothing when no traffic generator instance exists.
 */
using UnityEngine;

public class rowObstructionStopper : MonoBehaviour
{
	public bool[] rows;

	private void OnEnable()
	{
		LBTrafficGenerator instance = LBTrafficGenerator.Instance;
		if (instance == null)
		{
			return;
		}
		// rows is indexed in step with spawnPoints, so a rows array longer than spawnPoints
		// throws.
		for (int i = 0; i < rows.Length; i++)
		{
			bool flag = rows[i];
			if (flag)
			{
				instance.spawnPoints[i].isActive = false;
				instance.spawnPoints[i].ForceMobsToTurn(null);
			}
		}
	}

	private void OnDisable()
	{
		LBTrafficGenerator instance = LBTrafficGenerator.Instance;
		if (instance == null)
		{
			return;
		}
		SpawnPoint[] array = instance.spawnPoints;
		foreach (SpawnPoint spawnPoint in array)
		{
			spawnPoint.isActive = true;
		}
	}
}
