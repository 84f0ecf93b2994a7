// Stand-in for the Unity engine: Component, Behaviour and MonoBehaviour (component lookups,
// enabled state with OnEnable/OnDisable, coroutines, Invoke, messages, the Unity 4 shortcuts).
using System.Collections;

namespace UnityEngine
{
	public class Component : Object
	{
		internal GameObject m_gameObject;

		public GameObject gameObject { get { return m_gameObject; } }

		public Transform transform { get { return m_gameObject == null ? null : m_gameObject.m_transform; } }

		internal override string GetName() { return m_gameObject == null ? m_name : m_gameObject.name; }

		internal override void SetName(string value)
		{
			if (m_gameObject == null)
				m_name = value;
			else
				m_gameObject.name = value;
		}

		/// <summary>
		/// A tag that is not defined simply compares unequal here, unlike Unity, which reports an
		/// error for an undefined tag.
		/// </summary>
		public bool CompareTag(string tag) { return m_gameObject.tag == tag; }
		public T GetComponent<T>() { return m_gameObject.GetComponent<T>(); }
		public T GetComponentInChildren<T>() { return m_gameObject.GetComponentInChildren<T>(); }
		public T[] GetComponentsInChildren<T>() { return m_gameObject.GetComponentsInChildren<T>(); }
		public T[] GetComponentsInChildren<T>(bool includeInactive) { return m_gameObject.GetComponentsInChildren<T>(includeInactive); }

		public void SendMessage(string methodName) { m_gameObject.SendMessage(methodName); }
		public void SendMessage(string methodName, SendMessageOptions options) { m_gameObject.SendMessage(methodName, options); }
		public void BroadcastMessage(string methodName, object parameter, SendMessageOptions options) { m_gameObject.BroadcastMessage(methodName, parameter, options); }

		// Unity 4 shortcuts: component lookups.
		public Renderer renderer { get { return GetComponent<Renderer>(); } }
		public Collider collider { get { return GetComponent<Collider>(); } }
		public Rigidbody rigidbody { get { return GetComponent<Rigidbody>(); } }
		public AudioSource audio { get { return GetComponent<AudioSource>(); } }
		public Light light { get { return GetComponent<Light>(); } }
		public Camera camera { get { return GetComponent<Camera>(); } }
	}

	public class Behaviour : Component
	{
		internal bool m_enabled = true;

		public bool enabled
		{
			get { return m_enabled; }
			set
			{
				if (m_enabled == value)
					return;
				m_enabled = value;
				MonoBehaviour mb = this as MonoBehaviour;
				if ((object)mb == null || m_destroyed || m_gameObject == null || !mb.m_awake || !m_gameObject.activeInHierarchy)
					return;
				if (value)
					Lifecycle.SendEnable(mb);
				else
					Lifecycle.SendDisable(mb);
			}
		}

		public bool isActiveAndEnabled { get { return m_enabled && m_gameObject != null && m_gameObject.activeInHierarchy; } }
	}

	public class MonoBehaviour : Behaviour
	{
		internal bool m_awake;     // Awake sent
		internal bool m_live;      // OnEnable sent, no OnDisable since
		internal bool m_started;   // Start sent
		internal Messages.TypeMessages m_msgs;

		public Coroutine StartCoroutine(IEnumerator routine)
		{
			return Coroutines.Start(this, routine);
		}

		public void StopCoroutine(Coroutine routine) { Coroutines.End(routine); }

		public void StopAllCoroutines() { Coroutines.Stop(this); }

		/// <summary>
		/// Only Invoke by name and delay is here; Unity's MonoBehaviour also has InvokeRepeating,
		/// CancelInvoke and IsInvoking.
		/// </summary>
		public void Invoke(string methodName, float time) { Invokes.Add(this, methodName, time); }
	}
}
