using UnityEngine;

namespace ME.MEMath
{
	/// <summary>
	/// An oriented box that follows a transform: its centre and rotation (fast parts) and its
	/// extents (slow parts) are recomputed on request.
	/// </summary>
	public class Bounds
	{
		public struct HitInfo
		{
			public bool xIntersection;
			public bool yIntersection;
			public bool zIntersection;
			public Vector3 collisionPoint;
		}

		public Transform transform;
		public Vector3 center;
		public Vector3 size;
		public Vector3 extents;
		public Quaternion rotation = Quaternion.identity;
		/// <summary>
		/// Offset of the centre, in the transform's axes.
		/// </summary>
		public Vector3 additionalPosition = Vector3.zero;
		/// <summary>
		/// Added to the scaled localSize, in the transform's axes.
		/// </summary>
		public Vector3 additionalScale = Vector3.zero;
		/// <summary>
		/// The box's own size in its transform's units (an MECollider's size); zero for a probe box,
		/// whose size is then additionalScale.
		/// </summary>
		public Vector3 localSize = Vector3.zero;
		public bool needsFastPartsUpdate = true;
		public bool needsSlowPartsUpdate = true;

		public void UpdateFastCheckParts()
		{
			rotation = transform.rotation;
			center = transform.position + rotation * additionalPosition;
			needsFastPartsUpdate = false;
		}

		public void UpdateSlowCheckParts()
		{
			size = Vector3.Scale(localSize, transform.lossyScale) + additionalScale;
			extents = size * 0.5f;
			needsSlowPartsUpdate = false;
		}

		/// <summary>
		/// Separating axis test of the two oriented boxes. The per-axis flags tell whether the boxes'
		/// spans on this box's own x, y and z axes overlap, and are filled whatever the result.
		/// </summary>
		public bool Intersects(Bounds other, ref HitInfo info)
		{
			if (needsFastPartsUpdate) UpdateFastCheckParts();
			if (needsSlowPartsUpdate) UpdateSlowCheckParts();
			if (other.needsFastPartsUpdate) other.UpdateFastCheckParts();
			if (other.needsSlowPartsUpdate) other.UpdateSlowCheckParts();

			Vector3[] a = Axes(rotation);
			Vector3[] b = Axes(other.rotation);
			Vector3 d = other.center - center;

			info.xIntersection = !Separates(a[0], d, a, extents, b, other.extents);
			info.yIntersection = !Separates(a[1], d, a, extents, b, other.extents);
			info.zIntersection = !Separates(a[2], d, a, extents, b, other.extents);

			// The middle of the overlap of the two boxes' world-aligned spans.
			Vector3 worldA = WorldExtents(a, extents);
			Vector3 worldB = WorldExtents(b, other.extents);
			Vector3 min = Vector3.Max(center - worldA, other.center - worldB);
			Vector3 max = Vector3.Min(center + worldA, other.center + worldB);
			info.collisionPoint = (min + max) * 0.5f;

			if (!info.xIntersection || !info.yIntersection || !info.zIntersection)
				return false;
			for (int i = 0; i < 3; i++)
			{
				if (Separates(b[i], d, a, extents, b, other.extents)) return false;
			}
			for (int i = 0; i < 3; i++)
			{
				for (int j = 0; j < 3; j++)
				{
					Vector3 axis = Vector3.Cross(a[i], b[j]);
					// Parallel edges give no axis of their own; the face axes cover them.
					if (axis.sqrMagnitude < 1e-6f) continue;
					if (Separates(axis, d, a, extents, b, other.extents)) return false;
				}
			}
			return true;
		}

		private static Vector3[] Axes(Quaternion q)
		{
			return new Vector3[] { q * Vector3.right, q * Vector3.up, q * Vector3.forward };
		}

		private static Vector3 WorldExtents(Vector3[] axes, Vector3 e)
		{
			return new Vector3(
				Mathf.Abs(axes[0].x) * e.x + Mathf.Abs(axes[1].x) * e.y + Mathf.Abs(axes[2].x) * e.z,
				Mathf.Abs(axes[0].y) * e.x + Mathf.Abs(axes[1].y) * e.y + Mathf.Abs(axes[2].y) * e.z,
				Mathf.Abs(axes[0].z) * e.x + Mathf.Abs(axes[1].z) * e.y + Mathf.Abs(axes[2].z) * e.z);
		}

		private static float Radius(Vector3 axis, Vector3[] axes, Vector3 e)
		{
			return Mathf.Abs(Vector3.Dot(axes[0], axis)) * e.x + Mathf.Abs(Vector3.Dot(axes[1], axis)) * e.y + Mathf.Abs(Vector3.Dot(axes[2], axis)) * e.z;
		}

		private static bool Separates(Vector3 axis, Vector3 d, Vector3[] a, Vector3 ea, Vector3[] b, Vector3 eb)
		{
			return Mathf.Abs(Vector3.Dot(d, axis)) > Radius(axis, a, ea) + Radius(axis, b, eb);
		}
	}
}
