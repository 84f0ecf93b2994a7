/*
 * Two seconds after start, unloads unused assets, waits for that to finish, then forces a garbage
 * collection.
 */
using System.Collections;
using UnityEngine;

public class CG_OnStart : MonoBehaviour
{
	private IEnumerator Start()
	{
		yield return new WaitForSeconds(2f);
		yield return Resources.UnloadUnusedAssets();
		System.GC.Collect();
	}
}
