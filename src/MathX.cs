using UnityEngine;

public static class MathX
{
	/// <summary>
	/// An oriented box: centre, size and rotation.
	/// </summary>
	public struct Bounds
	{
		public Vector3 center;
		public Vector3 size;
		public Quaternion rotation;

		public Bounds(Vector3 center, Vector3 size, Quaternion rotation)
		{
			this.center = center;
			this.size = size;
			this.rotation = rotation;
		}
	}

	/// <summary>
	/// Position of item index on an arc of arcAngle degrees split into count steps, starting at
	/// startAngle (degrees clockwise from the top).
	/// </summary>
	public static Vector2 ArrangeByCircle(int index, int count, float arcAngle, float radius, float startAngle)
	{
		float step = count > 0 ? arcAngle / count : 0f;
		float angle = (startAngle + step * index) * Mathf.Deg2Rad;
		return new Vector2(Mathf.Sin(angle) * radius, Mathf.Cos(angle) * radius);
	}
}
