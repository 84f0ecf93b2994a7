using UnityEngine;

/// <summary>
/// Eases the cop car's z toward its target's z, with the given strength.
/// </summary>
public class CopSmoothFollow : MonoBehaviour
{
	public Transform target;
	public float strength = 1f;

	void LateUpdate()
	{
		if (!target)
			return;
		Vector3 pos = transform.position;
		pos.z = Mathf.Lerp(pos.z, target.position.z, strength * Time.deltaTime);
		transform.position = pos;
	}
}
