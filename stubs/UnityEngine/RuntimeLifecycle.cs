// Stand-in for the Unity engine: the object life cycle behind the scene (Awake/OnEnable/OnDisable/
// OnDestroy, destroy at the end of the frame, Instantiate copies) and the messages found by name.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using System.Runtime.CompilerServices;

namespace UnityEngine
{
	internal static class Lifecycle
	{
		// Every MonoBehaviour ever attached and not yet swept, in creation order.
		internal static readonly List<MonoBehaviour> s_behaviours = new List<MonoBehaviour>();
		static readonly List<KeyValuePair<Object, double>> s_pendingDestroy = new List<KeyValuePair<Object, double>>();

		internal static void Register(MonoBehaviour mb)
		{
			mb.m_msgs = Messages.For(mb.GetType());
			s_behaviours.Add(mb);
		}

		internal static void Activate(MonoBehaviour mb)
		{
			if (!mb.m_awake)
			{
				mb.m_awake = true;
				Messages.Invoke(mb, mb.m_msgs.Awake, null);
				if (mb.m_destroyed || mb.m_gameObject == null || !mb.m_gameObject.activeInHierarchy)
					return;
			}
			if (mb.m_enabled)
				SendEnable(mb);
		}

		internal static void SendEnable(MonoBehaviour mb)
		{
			if (mb.m_live)
				return;
			mb.m_live = true;
			Messages.Invoke(mb, mb.m_msgs.OnEnable, null);
		}

		internal static void SendDisable(MonoBehaviour mb)
		{
			if (!mb.m_live)
				return;
			mb.m_live = false;
			Messages.Invoke(mb, mb.m_msgs.OnDisable, null);
		}

		// The object has just become active in the hierarchy: Awake/OnEnable down the tree.
		internal static void ActivateTree(GameObject go)
		{
			foreach (Component c in go.m_components.ToArray())
			{
				if (!go.activeInHierarchy)
					return;
				MonoBehaviour mb = c as MonoBehaviour;
				if ((object)mb != null && !mb.m_destroyed)
					Activate(mb);
			}
			foreach (Transform child in go.m_transform.m_children.ToArray())
				if (child.m_gameObject.m_activeSelf && go.activeInHierarchy && !child.m_destroyed)
					ActivateTree(child.m_gameObject);
		}

		// The object has just become inactive in the hierarchy: OnDisable down the tree, coroutines end.
		internal static void DeactivateTree(GameObject go)
		{
			foreach (Component c in go.m_components.ToArray())
			{
				MonoBehaviour mb = c as MonoBehaviour;
				if ((object)mb == null || mb.m_destroyed)
					continue;
				Coroutines.Stop(mb);
				SendDisable(mb);
			}
			foreach (Transform child in go.m_transform.m_children.ToArray())
				if (child.m_gameObject.m_activeSelf && !child.m_destroyed)
					DeactivateTree(child.m_gameObject);
		}

		internal static IEnumerable<GameObject> AllGameObjects()
		{
			List<GameObject> list = new List<GameObject>();
			foreach (Object o in Object.s_live.Values)
				if (o is GameObject)
					list.Add((GameObject)o);
			return list;
		}

		internal static IEnumerable<Object> FindAll(Type type)
		{
			List<Object> list = new List<Object>();
			foreach (Object o in Object.s_live.Values)
			{
				if (!type.IsInstanceOfType(o) || o.m_destroyed)
					continue;
				Component c = o as Component;
				if ((object)c != null && (c.m_gameObject == null || !c.m_gameObject.activeInHierarchy))
					continue;
				GameObject go = o as GameObject;
				if ((object)go != null && !go.activeInHierarchy)
					continue;
				list.Add(o);
			}
			return list;
		}

		internal static Component InChildren(GameObject go, Type type, bool includeInactive)
		{
			List<Component> list = new List<Component>();
			CollectChildren(go, type, includeInactive, list);
			return list.Count > 0 ? list[0] : null;
		}

		internal static void CollectChildren(GameObject go, Type type, bool includeInactive, List<Component> list)
		{
			if (!includeInactive && !go.activeInHierarchy)
				return;
			Collect(go, type, includeInactive, list);
		}

		static void Collect(GameObject go, Type type, bool includeInactive, List<Component> list)
		{
			foreach (Component c in go.m_components)
				if (type.IsInstanceOfType(c) && !c.m_destroyed)
					list.Add(c);
			foreach (Transform child in go.m_transform.m_children)
				if (includeInactive || child.m_gameObject.m_activeSelf)
					Collect(child.m_gameObject, type, includeInactive, list);
		}

		// ---- destroy ----

		internal static void ScheduleDestroy(Object obj, float t)
		{
			s_pendingDestroy.Add(new KeyValuePair<Object, double>(obj, Time.s_time + t));
		}

		internal static void RunPendingDestroys()
		{
			for (int round = 0; round < 100; round++)
			{
				List<Object> due = new List<Object>();
				s_pendingDestroy.RemoveAll(p =>
				{
					if (p.Value > Time.s_time)
						return false;
					due.Add(p.Key);
					return true;
				});
				if (due.Count == 0)
					return;
				foreach (Object o in due)
					if (!o.m_destroyed)
						DestroyNow(o);
			}
		}

		internal static void DestroyNow(Object obj)
		{
			if (obj.m_destroyed || obj.m_dying)
				return;
			GameObject go = obj as GameObject;
			if ((object)go != null)
			{
				go.m_dying = true;
				if (go.activeInHierarchy)
					DeactivateTree(go);
				DestroyTree(go);
				Transform t = go.m_transform;
				if ((object)t.m_parent != null)
				{
					t.m_parent.m_children.Remove(t);
					t.m_parent = null;
				}
				return;
			}
			if (obj is Transform)
			{
				Debug.LogError("Destroying the transform component is not permitted. Destroy the GameObject instead.");
				return;
			}
			Component c = obj as Component;
			if ((object)c != null)
			{
				c.m_dying = true;
				MonoBehaviour mb = c as MonoBehaviour;
				if ((object)mb != null)
				{
					Coroutines.Stop(mb);
					SendDisable(mb);
					if (mb.m_awake)
						Messages.Invoke(mb, mb.m_msgs.OnDestroy, null);
					Invokes.Cancel(mb);
				}
				if (c.m_gameObject != null)
					c.m_gameObject.m_components.Remove(c);
				MarkDead(c);
				return;
			}
			obj.m_dying = true;
			if (obj is ScriptableObject)
			{
				Messages.Send(obj, "OnDisable");
				Messages.Send(obj, "OnDestroy");
			}
			MarkDead(obj);
		}

		static void DestroyTree(GameObject go)
		{
			go.m_dying = true;
			foreach (Component c in go.m_components.ToArray())
			{
				c.m_dying = true;
				MonoBehaviour mb = c as MonoBehaviour;
				if ((object)mb == null)
					continue;
				Coroutines.Stop(mb);
				if (mb.m_awake)
					Messages.Invoke(mb, mb.m_msgs.OnDestroy, null);
				Invokes.Cancel(mb);
			}
			foreach (Transform child in go.m_transform.m_children.ToArray())
				if (!child.m_gameObject.m_destroyed)
					DestroyTree(child.m_gameObject);
			foreach (Component c in go.m_components.ToArray())
				MarkDead(c);
			MarkDead(go);
		}

		static void MarkDead(Object o)
		{
			o.m_destroyed = true;
			Object.s_live.Remove(o.m_id);
		}

		internal static void Sweep()
		{
			s_behaviours.RemoveAll(b => b.m_destroyed);
		}

		// Destroys every object at once (EngineHost.Reset).
		internal static void DestroyAll()
		{
			foreach (GameObject go in AllGameObjects())
				if (!go.m_destroyed && (object)go.m_transform.m_parent == null)
					DestroyNow(go);
			foreach (Object o in new List<Object>(Object.s_live.Values))
				DestroyNow(o);
			s_pendingDestroy.Clear();
			s_behaviours.Clear();
		}

		// Level load: every root object not kept by DontDestroyOnLoad goes.
		internal static void DestroySceneObjects()
		{
			foreach (GameObject go in AllGameObjects())
				if (!go.m_destroyed && (object)go.m_transform.m_parent == null && !go.m_keep)
					DestroyNow(go);
		}

		// ---- Instantiate ----

		internal static Object Instantiate(Object original, Vector3? position, Quaternion? rotation)
		{
			if (!original)
				throw new ArgumentException("The Object you want to instantiate is null.");
			GameObject srcGo = original as GameObject;
			if ((object)srcGo == null && original is Component)
				srcGo = ((Component)original).m_gameObject;
			if ((object)srcGo == null)
			{
				Object asset = CreateUninitialized(original.GetType());
				Copier.CopyFields(original, asset, null);
				asset.m_name = original.m_name + "(Clone)";
				if (asset is ScriptableObject)
				{
					Messages.Send(asset, "Awake");
					Messages.Send(asset, "OnEnable");
				}
				return asset;
			}
			Dictionary<Object, Object> map = new Dictionary<Object, Object>();
			GameObject copy = CloneTree(srcGo, null, map);
			copy.name = srcGo.name + "(Clone)";
			if (position.HasValue)
				copy.m_transform.m_localPosition = position.Value;
			if (rotation.HasValue)
				copy.m_transform.m_localRotation = rotation.Value;
			foreach (KeyValuePair<Object, Object> pair in map)
				if (pair.Key is Component && !(pair.Key is Transform))
					Copier.CopyFields(pair.Key, pair.Value, map);
			if (copy.activeInHierarchy)
				ActivateTree(copy);
			return original is Component ? map[original] : copy;
		}

		static Object CreateUninitialized(Type type)
		{
			try
			{
				return (Object)Activator.CreateInstance(type, true);
			}
			catch (MissingMethodException)
			{
				Object o = (Object)RuntimeHelpers.GetUninitializedObject(type);
				o.Enlist();
				return o;
			}
		}

		static GameObject CloneTree(GameObject src, Transform parent, Dictionary<Object, Object> map)
		{
			GameObject go = new GameObject(src.name, true);
			go.m_activeSelf = src.m_activeSelf;
			go.layer = src.layer;
			go.tag = src.tag;
			map[src] = go;
			foreach (Component c in src.m_components)
			{
				if (c.m_destroyed)
					continue;
				Component cc;
				Transform st = c as Transform;
				if ((object)st != null)
				{
					Transform t = new Transform();
					t.m_localPosition = st.m_localPosition;
					t.m_localRotation = st.m_localRotation;
					t.m_localScale = st.m_localScale;
					cc = t;
				}
				else
					cc = (Component)CreateUninitialized(c.GetType());
				if (c is Behaviour)
					((Behaviour)cc).m_enabled = ((Behaviour)c).m_enabled;
				go.Attach(cc);
				map[c] = cc;
			}
			if ((object)parent != null)
			{
				go.m_transform.m_parent = parent;
				parent.m_children.Add(go.m_transform);
			}
			foreach (Transform child in src.m_transform.m_children)
				if (!child.m_destroyed)
					CloneTree(child.m_gameObject, go.m_transform, map);
			return go;
		}
	}

	// Copies the fields Unity serializes (public or [SerializeField], not [NonSerialized]) from an
	// original to its copy; references into the copied hierarchy point at the copies.
	internal static class Copier
	{
		sealed class Plan
		{
			public FieldInfo Field;
			public bool All;   // engine type: every field, references remapped only
		}

		static readonly Dictionary<Type, List<Plan>> s_plans = new Dictionary<Type, List<Plan>>();
		static readonly Assembly s_engine = typeof(Object).Assembly;

		static bool IsCore(Type t)
		{
			return t == typeof(object) || t == typeof(Object) || t == typeof(Component) || t == typeof(Behaviour)
				|| t == typeof(MonoBehaviour) || t == typeof(Transform) || t == typeof(GameObject) || t == typeof(ScriptableObject);
		}

		static List<Plan> PlanFor(Type type)
		{
			List<Plan> plan;
			if (s_plans.TryGetValue(type, out plan))
				return plan;
			plan = new List<Plan>();
			for (Type t = type; t != null && !IsCore(t); t = t.BaseType)
			{
				bool engine = t.Assembly == s_engine;
				foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
				{
					if (!engine && !IsSerialized(f))
						continue;
					plan.Add(new Plan { Field = f, All = engine });
				}
			}
			s_plans[type] = plan;
			return plan;
		}

		// A script added at run time gets its serialized arrays and lists empty, not null, as in Unity.
		internal static void InitSerialized(object o)
		{
			foreach (Plan p in PlanFor(o.GetType()))
			{
				Type t = p.Field.FieldType;
				if (p.All || p.Field.GetValue(o) != null)
					continue;
				if (t.IsArray)
					p.Field.SetValue(o, Array.CreateInstance(t.GetElementType(), 0));
				else if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>))
					p.Field.SetValue(o, Activator.CreateInstance(t));
			}
		}

		static bool IsSerialized(FieldInfo f)
		{
			if (f.IsInitOnly || f.IsNotSerialized)
				return false;
			return f.IsPublic || f.IsDefined(typeof(SerializeField), true);
		}

		internal static void CopyFields(object src, object dst, Dictionary<Object, Object> map)
		{
			CopyFields(src, dst, map, 0);
		}

		static void CopyFields(object src, object dst, Dictionary<Object, Object> map, int depth)
		{
			foreach (Plan p in PlanFor(src.GetType()))
			{
				object v = p.Field.GetValue(src);
				if (p.All)
				{
					p.Field.SetValue(dst, v is Object ? Remap((Object)v, map) : v);
					continue;
				}
				object copy;
				if (TryCopy(p.Field.FieldType, v, map, depth, out copy))
					p.Field.SetValue(dst, copy);
			}
		}

		static Object Remap(Object o, Dictionary<Object, Object> map)
		{
			Object copy;
			if (map != null && (object)o != null && map.TryGetValue(o, out copy))
				return copy;
			return o;
		}

		static bool TryCopy(Type type, object v, Dictionary<Object, Object> map, int depth, out object copy)
		{
			copy = v;
			if (typeof(Object).IsAssignableFrom(type))
			{
				copy = Remap((Object)v, map);
				return true;
			}
			// Every value type is copied whole here, also structs without [Serializable] and types
			// such as DateTime, whereas Unity serializes neither, so in its clone such fields keep
			// their initial values.
			if (type.IsPrimitive || type.IsEnum || type == typeof(string) || type.IsValueType)
				return true;
			// Above depth 7 of nested serializable classes, arrays or lists the value is not
			// copied and the field keeps the copy's own initial value, whereas Unity's
			// serialization depth limit is 10.
			if (depth > 7)
				return false;
			// Arrays of arrays and lists of lists are copied element by element here, whereas
			// Unity does not serialize such nested containers, so in its clone they keep their
			// initial values.
			if (type.IsArray && type.GetArrayRank() == 1)
			{
				Type et = type.GetElementType();
				if (v == null)
					return true;
				Array a = (Array)v;
				Array na = Array.CreateInstance(et, a.Length);
				for (int i = 0; i < a.Length; i++)
				{
					object e;
					if (!TryCopy(et, a.GetValue(i), map, depth + 1, out e))
						return false;
					na.SetValue(e, i);
				}
				copy = na;
				return true;
			}
			if (type.IsGenericType && type.GetGenericTypeDefinition() == typeof(List<>))
			{
				Type et = type.GetGenericArguments()[0];
				if (v == null)
					return true;
				IList list = (IList)v;
				IList nl = (IList)Activator.CreateInstance(type);
				foreach (object item in list)
				{
					object e;
					if (!TryCopy(et, item, map, depth + 1, out e))
						return false;
					nl.Add(e);
				}
				copy = nl;
				return true;
			}
			if (type.IsClass && !type.IsAbstract && (type.Attributes & TypeAttributes.Serializable) != 0
				&& type.Assembly != typeof(object).Assembly && !typeof(Delegate).IsAssignableFrom(type)
				&& (type.Namespace == null || !type.Namespace.StartsWith("System")))
			{
				// A null field stays null in the copy here, whereas Unity, for fields without
				// [SerializeReference], does not keep null and gives the clone a new instance of
				// the field's class.
				if (v == null)
					return true;
				// The copy takes the runtime class of the value, so a derived instance stays
				// derived, whereas Unity, without [SerializeReference], serializes by the field's
				// declared type and drops the derived part.
				Type rt = v.GetType();
				object nv;
				try { nv = Activator.CreateInstance(rt, true); }
				catch (MissingMethodException) { nv = RuntimeHelpers.GetUninitializedObject(rt); }
				CopyFields(v, nv, map, depth + 1);
				copy = nv;
				return true;
			}
			return false;
		}
	}

	// Engine messages and SendMessage: methods found by name, private and inherited ones too.
	internal static class Messages
	{
		internal sealed class Msg
		{
			public MethodInfo Method;
			public Type ParamType;   // null: no parameter
		}

		internal sealed class TypeMessages
		{
			public Msg Awake, Start, Update, LateUpdate, FixedUpdate, OnGUI, OnEnable, OnDisable, OnDestroy;
		}

		static readonly Dictionary<Type, TypeMessages> s_types = new Dictionary<Type, TypeMessages>();
		static readonly Dictionary<(Type, string, bool), Msg> s_methods = new Dictionary<(Type, string, bool), Msg>();

		internal static TypeMessages For(Type t)
		{
			TypeMessages m;
			if (s_types.TryGetValue(t, out m))
				return m;
			m = new TypeMessages
			{
				Awake = Find(t, "Awake", false),
				Start = Find(t, "Start", false),
				Update = Find(t, "Update", false),
				LateUpdate = Find(t, "LateUpdate", false),
				FixedUpdate = Find(t, "FixedUpdate", false),
				OnGUI = Find(t, "OnGUI", false),
				OnEnable = Find(t, "OnEnable", false),
				OnDisable = Find(t, "OnDisable", false),
				OnDestroy = Find(t, "OnDestroy", false),
			};
			s_types[t] = m;
			return m;
		}

		static bool IsEngineBase(Type t)
		{
			return t == typeof(object) || t == typeof(Object) || t == typeof(Component) || t == typeof(Behaviour)
				|| t == typeof(MonoBehaviour) || t == typeof(ScriptableObject);
		}

		// The method of that name with no parameter or one, declared by the type or a base below the
		// engine's; with an argument the one-parameter form is preferred, without one the parameterless.
		internal static Msg Find(Type type, string name, bool hasArg)
		{
			Msg found;
			if (s_methods.TryGetValue((type, name, hasArg), out found))
				return found;
			for (Type t = type; t != null && !IsEngineBase(t) && found == null; t = t.BaseType)
			{
				MethodInfo zero = null, one = null;
				foreach (MethodInfo m in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
				{
					if (m.Name != name || m.IsGenericMethodDefinition)
						continue;
					int n = m.GetParameters().Length;
					if (n == 0 && zero == null)
						zero = m;
					else if (n == 1 && one == null)
						one = m;
				}
				MethodInfo pick = hasArg ? (one ?? zero) : (zero ?? one);
				if (pick != null)
					found = new Msg { Method = pick, ParamType = pick == one ? one.GetParameters()[0].ParameterType : null };
			}
			s_methods[(type, name, hasArg)] = found;
			return found;
		}

		// Calls the message; exceptions are logged as Unity does. A coroutine result is started on a
		// MonoBehaviour when startCoroutine is set.
		internal static object Invoke(Object target, Msg m, object arg)
		{
			if (m == null)
				return null;
			object result;
			try
			{
				object[] args = null;
				if (m.ParamType != null)
				{
					if (arg == null && m.ParamType.IsValueType)
						arg = Activator.CreateInstance(m.ParamType);
					args = new object[] { arg };
				}
				result = m.Method.Invoke(target, BindingFlags.DoNotWrapExceptions, null, args, null);
			}
			catch (Exception e)
			{
				Debug.LogException(e, target);
				return null;
			}
			IEnumerator routine = result as IEnumerator;
			MonoBehaviour mb = target as MonoBehaviour;
			if (routine != null && (object)mb != null)
				Coroutines.Start(mb, routine);
			return result;
		}

		internal static void Send(Object target, string name)
		{
			Invoke(target, Find(target.GetType(), name, false), null);
		}

		internal static bool SendToObject(GameObject go, string name, object value)
		{
			bool received = false;
			foreach (Component c in go.m_components.ToArray())
			{
				MonoBehaviour mb = c as MonoBehaviour;
				if ((object)mb == null || mb.m_destroyed)
					continue;
				Msg m = Find(mb.GetType(), name, value != null);
				if (m == null)
					continue;
				received = true;
				Invoke(mb, m, value);
			}
			return received;
		}

		// Sends a message to every MonoBehaviour that is enabled on an active object, in creation order.
		internal static void Broadcast(string name, object arg, bool hasArg)
		{
			foreach (MonoBehaviour mb in Lifecycle.s_behaviours.ToArray())
			{
				if (mb.m_destroyed || !mb.m_live)
					continue;
				Msg m = Find(mb.GetType(), name, hasArg);
				if (m != null)
					Invoke(mb, m, arg);
			}
		}
	}
}
