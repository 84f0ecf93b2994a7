// Stand-in for the Unity engine: Object, the base of every engine object (names, ids, life and
// destroy, copies through Instantiate, scene-wide lookups), and ScriptableObject.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public class Object
	{
		static int s_nextId;
		// Every live object, in creation order (the key is the instance id).
		internal static readonly SortedDictionary<int, Object> s_live = new SortedDictionary<int, Object>();
		internal int m_id;
		internal bool m_destroyed;
		internal bool m_dying;
		internal string m_name = "";

		public Object()
		{
			Enlist();
		}

		internal void Enlist()
		{
			// Ids count up from 1 in creation order, so every id is positive, whereas Unity's
			// instance ids can be negative.
			m_id = ++s_nextId;
			s_live[m_id] = this;
		}

		public string name
		{
			get { return GetName(); }
			set { SetName(value); }
		}

		internal virtual string GetName() { return m_name; }
		internal virtual void SetName(string value) { m_name = value ?? ""; }

		public int GetInstanceID() { return m_id; }

		public override string ToString() { return name + " (" + GetType().FullName + ")"; }

		public override int GetHashCode() { return m_id; }

		public override bool Equals(object other)
		{
			Object o = other as Object;
			if (other != null && (object)o == null)
				return false;
			return this == o;
		}

		static bool IsNull(Object o) { return (object)o == null || o.m_destroyed; }

		public static bool operator ==(Object a, Object b)
		{
			bool an = IsNull(a), bn = IsNull(b);
			if (an || bn)
				return an && bn;
			return ReferenceEquals(a, b);
		}

		public static bool operator !=(Object a, Object b) { return !(a == b); }

		public static implicit operator bool(Object o) { return !IsNull(o); }

		public static Object Instantiate(Object original)
		{
			return Lifecycle.Instantiate(original, null, null);
		}

		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
		{
			return Lifecycle.Instantiate(original, position, rotation);
		}

		public static T Instantiate<T>(T original) where T : Object
		{
			return (T)Lifecycle.Instantiate(original, null, null);
		}

		public static void Destroy(Object obj) { Destroy(obj, 0f); }

		public static void Destroy(Object obj, float t)
		{
			if (IsNull(obj))
				return;
			Lifecycle.ScheduleDestroy(obj, t);
		}

		public static void DestroyObject(Object obj, float t) { Destroy(obj, t); }

		public static void DestroyImmediate(Object obj) { DestroyImmediate(obj, false); }

		public static void DestroyImmediate(Object obj, bool allowDestroyingAssets)
		{
			// allowDestroyingAssets is ignored here; Unity refuses to destroy an asset unless it
			// is true.
			if (IsNull(obj))
				return;
			Lifecycle.DestroyNow(obj);
		}

		public static void DontDestroyOnLoad(Object target)
		{
			GameObject go = target as GameObject;
			Component c = target as Component;
			if ((object)c != null)
				go = c.gameObject;
			if (go)
				go.transform.root.gameObject.m_keep = true;
		}

		public static Object FindObjectOfType(Type type)
		{
			foreach (Object o in Lifecycle.FindAll(type))
				return o;
			return null;
		}

		public static T FindObjectOfType<T>() where T : Object
		{
			return (T)FindObjectOfType(typeof(T));
		}

		public static T[] FindObjectsOfType<T>() where T : Object
		{
			List<T> list = new List<T>();
			foreach (Object o in Lifecycle.FindAll(typeof(T)))
				list.Add((T)o);
			return list.ToArray();
		}
	}

	public class ScriptableObject : Object
	{
		public ScriptableObject() { }

		public static ScriptableObject CreateInstance(Type type)
		{
			ScriptableObject so = (ScriptableObject)Activator.CreateInstance(type, true);
			Copier.InitSerialized(so);
			Messages.Send(so, "Awake");
			Messages.Send(so, "OnEnable");
			return so;
		}

		public static T CreateInstance<T>() where T : ScriptableObject
		{
			return (T)CreateInstance(typeof(T));
		}
	}
}
