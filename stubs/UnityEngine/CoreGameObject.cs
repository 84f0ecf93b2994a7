// Stand-in for the Unity engine: GameObject (components, activation, tags and layers, messages,
// scene-wide lookups by name and tag, the Unity 4 component shortcuts).
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public sealed class GameObject : Object
	{
		internal readonly List<Component> m_components = new List<Component>();
		internal Transform m_transform;
		internal bool m_activeSelf = true;
		internal bool m_keep;
		int m_layer;
		string m_tag = "Untagged";

		public GameObject() : this("New Game Object") { }

		public GameObject(string name)
		{
			this.name = name;
			m_transform = new Transform();
			Attach(m_transform);
		}

		// A bare object for copies: no messages until the copy is complete.
		internal GameObject(string name, bool bare)
		{
			this.name = name;
		}

		internal void Attach(Component c)
		{
			c.m_gameObject = this;
			if (c is Transform)
				m_transform = (Transform)c;
			m_components.Add(c);
			MonoBehaviour mb = c as MonoBehaviour;
			if ((object)mb != null)
				Lifecycle.Register(mb);
		}

		public GameObject gameObject { get { return this; } }

		public Transform transform { get { return m_transform; } }

		/// <summary>
		/// Any int is kept as the layer here, unlike Unity, which rejects a layer outside 0 to 31
		/// with an error.
		/// </summary>
		public int layer { get { return m_layer; } set { m_layer = value; } }

		/// <summary>
		/// Any string is kept as the tag, and null becomes "Untagged"; Unity reports an error for a
		/// tag that is not defined in its tag manager.
		/// </summary>
		public string tag { get { return m_tag; } set { m_tag = value ?? "Untagged"; } }

		public bool activeSelf { get { return m_activeSelf; } }

		public bool activeInHierarchy
		{
			get
			{
				for (Transform t = m_transform; (object)t != null; t = t.m_parent)
					if (!t.m_gameObject.m_activeSelf)
						return false;
				return !m_destroyed;
			}
		}

		public void SetActive(bool value)
		{
			if (m_activeSelf == value || m_destroyed)
				return;
			bool before = activeInHierarchy;
			m_activeSelf = value;
			bool after = activeInHierarchy;
			if (before == after)
				return;
			if (after)
				Lifecycle.ActivateTree(this);
			else
				Lifecycle.DeactivateTree(this);
		}

		public Component AddComponent(Type componentType)
		{
			foreach (RequireComponent r in componentType.GetCustomAttributes(typeof(RequireComponent), true))
				foreach (Type t in new[] { r.m_Type0, r.m_Type1, r.m_Type2 })
					if (t != null && (object)GetComponent(t) == null)
						AddComponent(t);
			Component c = (Component)Activator.CreateInstance(componentType, true);
			Copier.InitSerialized(c);
			Attach(c);
			if (activeInHierarchy && c is MonoBehaviour)
				Lifecycle.Activate((MonoBehaviour)c);
			return c;
		}

		public T AddComponent<T>() where T : Component
		{
			return (T)AddComponent(typeof(T));
		}

		public Component GetComponent(Type type)
		{
			foreach (Component c in m_components)
				if (type.IsInstanceOfType(c) && !c.m_destroyed)
					return c;
			return null;
		}

		public T GetComponent<T>()
		{
			return (T)(object)GetComponent(typeof(T));
		}

		public Component GetComponentInChildren(Type type, bool includeInactive)
		{
			return Lifecycle.InChildren(this, type, includeInactive) is Component c ? c : null;
		}

		public T GetComponentInChildren<T>() { return GetComponentInChildren<T>(false); }

		public T GetComponentInChildren<T>(bool includeInactive)
		{
			return (T)(object)GetComponentInChildren(typeof(T), includeInactive);
		}

		public T[] GetComponentsInChildren<T>() { return GetComponentsInChildren<T>(false); }

		public T[] GetComponentsInChildren<T>(bool includeInactive)
		{
			List<Component> list = new List<Component>();
			Lifecycle.CollectChildren(this, typeof(T), includeInactive, list);
			T[] result = new T[list.Count];
			for (int i = 0; i < result.Length; i++)
				result[i] = (T)(object)list[i];
			return result;
		}

		public void SendMessage(string methodName) { SendMessage(methodName, null, SendMessageOptions.RequireReceiver); }

		public void SendMessage(string methodName, SendMessageOptions options) { SendMessage(methodName, null, options); }

		public void SendMessage(string methodName, object value, SendMessageOptions options)
		{
			bool received = Messages.SendToObject(this, methodName, value);
			if (!received && options == SendMessageOptions.RequireReceiver)
				Debug.LogError("SendMessage " + methodName + " has no receiver!");
		}

		public void BroadcastMessage(string methodName, object parameter, SendMessageOptions options)
		{
			bool received = false;
			foreach (Transform t in m_transform.GetComponentsInChildren<Transform>(false))
				received |= Messages.SendToObject(t.m_gameObject, methodName, parameter);
			if (!received && options == SendMessageOptions.RequireReceiver)
				Debug.LogError("BroadcastMessage " + methodName + " has no receiver!");
		}

		public static GameObject Find(string name)
		{
			if (name == null)
				return null;
			if (name.IndexOf('/') >= 0)
			{
				bool rooted = name.StartsWith("/");
				string path = name.TrimStart('/');
				int slash = path.IndexOf('/');
				string first = slash < 0 ? path : path.Substring(0, slash);
				foreach (GameObject go in Lifecycle.AllGameObjects())
				{
					if (go.name != first || (rooted && (object)go.m_transform.m_parent != null))
						continue;
					Transform t = slash < 0 ? go.m_transform : go.m_transform.Find(path.Substring(slash + 1));
					if ((object)t != null && t.m_gameObject.activeInHierarchy)
						return t.m_gameObject;
				}
				return null;
			}
			foreach (GameObject go in Lifecycle.AllGameObjects())
				if (go.name == name && go.activeInHierarchy)
					return go;
			return null;
		}

		/// <summary>
		/// A tag that is not defined gives an empty array in this stub, unlike Unity, which throws
		/// for an undefined tag.
		/// </summary>
		public static GameObject[] FindGameObjectsWithTag(string tag)
		{
			List<GameObject> list = new List<GameObject>();
			foreach (GameObject go in Lifecycle.AllGameObjects())
				if (go.m_tag == tag && go.activeInHierarchy)
					list.Add(go);
			return list.ToArray();
		}

		// Unity 4 shortcuts: component lookups.
		public Renderer renderer { get { return GetComponent<Renderer>(); } }
		public Collider collider { get { return GetComponent<Collider>(); } }
	}
}
