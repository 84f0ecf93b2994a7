// Stand-in for the Unity engine: Transform (hierarchy, local and world position, rotation and
// scale derived through the parent chain, movement helpers).
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
	public class Transform : Component, IEnumerable
	{
		internal Transform m_parent;
		internal readonly List<Transform> m_children = new List<Transform>();
		internal Vector3 m_localPosition = Vector3.zero;
		internal Quaternion m_localRotation = Quaternion.identity;
		internal Vector3 m_localScale = Vector3.one;

		internal Transform() { }

		public Transform parent
		{
			get { return m_parent; }
			set { SetParent(value, true); }
		}

		public void SetParent(Transform parent, bool worldPositionStays)
		{
			if ((object)parent == (object)m_parent)
				return;
			for (Transform t = parent; (object)t != null; t = t.m_parent)
				if ((object)t == this)
					return;
			Vector3 pos = position, scale = lossyScale;
			Quaternion rot = rotation;
			bool before = m_gameObject.activeInHierarchy;
			if ((object)m_parent != null)
				m_parent.m_children.Remove(this);
			m_parent = parent;
			if ((object)parent != null)
				parent.m_children.Add(this);
			if (worldPositionStays)
			{
				position = pos;
				rotation = rot;
				Vector3 ps = (object)parent == null ? Vector3.one : parent.lossyScale;
				m_localScale = new Vector3(Div(scale.x, ps.x), Div(scale.y, ps.y), Div(scale.z, ps.z));
			}
			bool after = m_gameObject.activeInHierarchy;
			if (before != after)
			{
				if (after)
					Lifecycle.ActivateTree(m_gameObject);
				else
					Lifecycle.DeactivateTree(m_gameObject);
			}
		}

		static float Div(float a, float b) { return b == 0f ? 0f : a / b; }

		public Transform root
		{
			get
			{
				Transform t = this;
				while ((object)t.m_parent != null)
					t = t.m_parent;
				return t;
			}
		}

		public int childCount { get { return m_children.Count; } }

		/// <summary>
		/// An index out of range throws the list's ArgumentOutOfRangeException here, where Unity
		/// throws its own out-of-bounds exception.
		/// </summary>
		public Transform GetChild(int index) { return m_children[index]; }

		public IEnumerator GetEnumerator() { return new List<Transform>(m_children).GetEnumerator(); }

		public Transform Find(string name)
		{
			Transform t = this;
			foreach (string part in name.Split('/'))
			{
				Transform found = null;
				foreach (Transform c in t.m_children)
					if (c.name == part)
					{
						found = c;
						break;
					}
				if ((object)found == null)
					return null;
				t = found;
			}
			return t;
		}

		public bool IsChildOf(Transform parent)
		{
			for (Transform t = this; (object)t != null; t = t.m_parent)
				if ((object)t == (object)parent)
					return true;
			return false;
		}

		public Vector3 localPosition { get { return m_localPosition; } set { m_localPosition = value; } }

		public Quaternion localRotation { get { return m_localRotation; } set { m_localRotation = value; } }

		public Vector3 localScale { get { return m_localScale; } set { m_localScale = value; } }

		public Vector3 localEulerAngles
		{
			get { return m_localRotation.eulerAngles; }
			set { m_localRotation = Quaternion.Euler(value); }
		}

		public Vector3 position
		{
			get { return (object)m_parent == null ? m_localPosition : m_parent.TransformPoint(m_localPosition); }
			set { m_localPosition = (object)m_parent == null ? value : m_parent.InverseTransformPoint(value); }
		}

		public Quaternion rotation
		{
			get { return (object)m_parent == null ? m_localRotation : m_parent.rotation * m_localRotation; }
			set { m_localRotation = (object)m_parent == null ? value : Quaternion.Inverse(m_parent.rotation) * value; }
		}

		public Vector3 eulerAngles
		{
			get { return rotation.eulerAngles; }
			set { rotation = Quaternion.Euler(value); }
		}

		/// <summary>
		/// Scales are multiplied axis by axis without regard to rotation; Unity derives lossyScale
		/// from the world matrix, so under a rotated parent with uneven scale the two results
		/// differ.
		/// </summary>
		public Vector3 lossyScale
		{
			get { return (object)m_parent == null ? m_localScale : Vector3.Scale(m_parent.lossyScale, m_localScale); }
		}

		public Vector3 forward
		{
			get { return rotation * Vector3.forward; }
			set { rotation = Quaternion.LookRotation(value); }
		}

		public Vector3 right
		{
			get { return rotation * Vector3.right; }
			set { rotation = Quaternion.FromToRotation(Vector3.right, value); }
		}

		public Vector3 up
		{
			get { return rotation * Vector3.up; }
			set { rotation = Quaternion.FromToRotation(Vector3.up, value); }
		}

		public Vector3 TransformPoint(Vector3 p)
		{
			Vector3 v = m_localPosition + m_localRotation * Vector3.Scale(m_localScale, p);
			return (object)m_parent == null ? v : m_parent.TransformPoint(v);
		}

		public Vector3 InverseTransformPoint(Vector3 p)
		{
			Vector3 v = (object)m_parent == null ? p : m_parent.InverseTransformPoint(p);
			v = Quaternion.Inverse(m_localRotation) * (v - m_localPosition);
			return new Vector3(Div(v.x, m_localScale.x), Div(v.y, m_localScale.y), Div(v.z, m_localScale.z));
		}

		public Vector3 TransformDirection(Vector3 d) { return rotation * d; }

		public void Translate(Vector3 translation) { Translate(translation, Space.Self); }

		public void Translate(Vector3 translation, Space relativeTo)
		{
			position += relativeTo == Space.World ? translation : TransformDirection(translation);
		}

		public void Rotate(Vector3 eulerAngles) { Rotate(eulerAngles, Space.Self); }

		public void Rotate(Vector3 eulerAngles, Space relativeTo)
		{
			Quaternion q = Quaternion.Euler(eulerAngles);
			if (relativeTo == Space.Self)
				m_localRotation = m_localRotation * q;
			else
				rotation = q * rotation;
		}

		public void Rotate(float xAngle, float yAngle, float zAngle) { Rotate(new Vector3(xAngle, yAngle, zAngle), Space.Self); }

		public void Rotate(Vector3 axis, float angle) { Rotate(axis, angle, Space.Self); }

		public void Rotate(Vector3 axis, float angle, Space relativeTo)
		{
			Quaternion q = Quaternion.AngleAxis(angle, axis);
			if (relativeTo == Space.Self)
				m_localRotation = m_localRotation * q;
			else
				rotation = q * rotation;
		}

		public void LookAt(Transform target) { LookAt(target.position, Vector3.up); }

		public void LookAt(Vector3 worldPosition, Vector3 worldUp)
		{
			Vector3 dir = worldPosition - position;
			if (dir != Vector3.zero)
				rotation = Quaternion.LookRotation(dir, worldUp);
		}
	}
}
