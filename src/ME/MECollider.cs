using System;
using UnityEngine;

namespace ME
{
	/// <summary>
	/// An oriented box collider that does not use the physics engine: overlap tests on demand,
	/// and a watch on one other collider that raises an event on overlap.
	/// </summary>
	public class MECollider : MonoBehaviour
	{
		public Vector3 size = Vector3.one;

		public MECollider waitForObjectCollision;

		public event Action<MECollider> eventOnObjectCollision;

		private MEMath.Bounds bounds;

		/// <summary>
		/// The box as it is now: the transform is read again on every call.
		/// </summary>
		public MEMath.Bounds GetBounds()
		{
			if (bounds == null)
			{
				bounds = new MEMath.Bounds();
				bounds.transform = transform;
			}
			bounds.localSize = size;
			bounds.UpdateFastCheckParts();
			bounds.UpdateSlowCheckParts();
			return bounds;
		}

		public bool Intersects(MECollider other)
		{
			MEMath.Bounds.HitInfo info = new MEMath.Bounds.HitInfo();
			return Intersects(other, ref info);
		}

		public bool Intersects(MECollider other, ref MEMath.Bounds.HitInfo info)
		{
			return GetBounds().Intersects(other.GetBounds(), ref info);
		}

		void FixedUpdate()
		{
			if (waitForObjectCollision == null)
				return;
			if (Intersects(waitForObjectCollision) && eventOnObjectCollision != null)
			{
				eventOnObjectCollision(waitForObjectCollision);
			}
		}
	}
}
