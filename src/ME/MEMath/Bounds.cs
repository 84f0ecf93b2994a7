using System;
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
		public Vector3 additionalPosition = Vector3.zero;
		public Vector3 additionalScale = Vector3.zero;
		public bool needsFastPartsUpdate = true;
		public bool needsSlowPartsUpdate = true;

		public void UpdateFastCheckParts()
		{
			throw new NotImplementedException();
		}

		public void UpdateSlowCheckParts()
		{
			throw new NotImplementedException();
		}

		public bool Intersects(Bounds other, ref HitInfo info)
		{
			throw new NotImplementedException();
		}
	}
}
