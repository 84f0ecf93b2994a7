/*
 * Each frame, tests this object's MECollider against every MECollider found at start and discards
 * the results.
 */
using ME;
using UnityEngine;

public class CollisionTest : MonoBehaviour
{
	private MECollider[] colliders;

	private MECollider col;

	private void Start()
	{
		col = GetComponent<MECollider>();
		// The list is taken once, so colliders created later are missed. It can include this
		// object's own collider.
		colliders = Object.FindObjectsOfType<MECollider>();
	}

	private void Update()
	{
		MECollider[] array = colliders;
		foreach (MECollider other in array)
		{
			col.Intersects(other);
		}
	}
}
