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

		public MEMath.Bounds GetBounds()
		{
			throw new NotImplementedException();
		}

		public bool Intersects(MECollider other)
		{
			throw new NotImplementedException();
		}

		public bool Intersects(MECollider other, ref MEMath.Bounds.HitInfo info)
		{
			throw new NotImplementedException();
		}
	}
}
