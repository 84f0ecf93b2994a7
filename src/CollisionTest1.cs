/*
 * Logs every frame whether this object's MECollider intersects the assigned otherCollider.
 */
using UnityEngine;

public class CollisionTest1 : MonoBehaviour
{
	public ME.MECollider otherCollider;

	private ME.MECollider col;

	private void Start()
	{
		col = base.GetComponent<ME.MECollider>();
	}

	private void Update()
	{
		Debug.Log(col.Intersects(otherCollider));
	}
}
