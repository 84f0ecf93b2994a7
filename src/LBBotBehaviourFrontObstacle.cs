using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The bot's look ahead: the nearest collider in its way.
/// </summary>
public partial class LBBotBehaviour
{
	/// <summary>
	/// How far ahead of the car the road is looked at for obstacles.
	/// </summary>
	private const float frontCheckDistance = 30f;

	/// <summary>
	/// The colliders of the road that may stand in the way; CheckFrontObstacle fills it.
	/// </summary>
	private List<ME.MECollider> frontObstacles = new List<ME.MECollider>();

	private ME.MEMath.Bounds frontBounds;

	/// <summary>
	/// The nearest collider ahead (toward +x, the way the traffic drives) in this car's lane, or null
	/// when the road is clear. The check box is the car's box lengthened by frontCheckDistance.
	/// </summary>
	private Transform CheckFrontObstacle()
	{
		frontObstacles.Clear();
		foreach (ME.MECollider each in FindObjectsOfType<ME.MECollider>())
		{
			if (!each.transform.IsChildOf(transform))
				frontObstacles.Add(each);
		}

		if (frontBounds == null)
		{
			frontBounds = new ME.MEMath.Bounds();
			frontBounds.transform = transform;
		}
		Vector3 ahead = Quaternion.Inverse(transform.rotation) * new Vector3(frontCheckDistance, 0f, 0f);
		frontBounds.additionalPosition = ahead * 0.5f;
		frontBounds.additionalScale = meCollider.GetBounds().size + new Vector3(Mathf.Abs(ahead.x), Mathf.Abs(ahead.y), Mathf.Abs(ahead.z));
		frontBounds.UpdateFastCheckParts();
		frontBounds.UpdateSlowCheckParts();

		Transform nearest = null;
		float nearestX = float.MaxValue;
		ME.MEMath.Bounds.HitInfo hitInfo = new ME.MEMath.Bounds.HitInfo();
		foreach (ME.MECollider each in frontObstacles)
		{
			var other = each.GetBounds();
			if (other.center.x <= transform.position.x || !frontBounds.Intersects(other, ref hitInfo))
				continue;
			if (other.center.x < nearestX)
			{
				nearestX = other.center.x;
				nearest = each.transform;
			}
		}
		return nearest;
	}
}
