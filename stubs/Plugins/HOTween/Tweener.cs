// Stand-in for HOTween's Tweener: one running tween. It reads the start values on its first frame,
// sets each field or property by reflection (float, Vector3, Color) along the ease, and calls the
// completion callback at the end. Kill stops it where it is. A tween on a destroyed object stops.
using System;
using System.Reflection;
using UnityEngine;

namespace Holoville.HOTween
{
	public class Tweener
	{
		readonly object target;
		readonly float duration;
		readonly EaseType easeType;
		readonly Action onComplete;
		readonly MemberInfo[] members;
		readonly object[] ends;
		readonly bool[] relative;
		object[] starts;
		float elapsed;
		bool killed;

		internal Tweener(object target, float duration, TweenParms parms)
		{
			this.target = target;
			this.duration = duration;
			easeType = parms.easeType;
			onComplete = parms.onComplete;
			int count = parms.props.Count;
			members = new MemberInfo[count];
			ends = new object[count];
			relative = parms.relative.ToArray();
			for (int i = 0; i < count; i++)
			{
				string name = parms.props[i].Key;
				const BindingFlags flags = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic;
				MemberInfo member = (MemberInfo)target.GetType().GetProperty(name, flags) ?? target.GetType().GetField(name, flags);
				if (member == null)
					throw new ArgumentException("HOTween: " + target.GetType().Name + " has no field or property " + name);
				members[i] = member;
				ends[i] = parms.props[i].Value;
			}
		}

		public void Kill()
		{
			killed = true;
		}

		// False once the tween is over.
		internal bool Update(float deltaTime)
		{
			UnityEngine.Object unityTarget = target as UnityEngine.Object;
			if (killed || (target is UnityEngine.Object && unityTarget == null))
				return false;
			if (starts == null)
			{
				starts = new object[members.Length];
				for (int i = 0; i < members.Length; i++)
				{
					starts[i] = Get(members[i]);
					ends[i] = Convert(ends[i], starts[i]);
					if (relative[i])
						ends[i] = Lerp(starts[i], ends[i], 1f, true);
				}
			}
			elapsed += deltaTime;
			float t = duration > 0f ? Mathf.Clamp01(elapsed / duration) : 1f;
			float e = Ease(t);
			for (int i = 0; i < members.Length; i++)
				Set(members[i], Lerp(starts[i], ends[i], e, false));
			if (t < 1f)
				return true;
			if (onComplete != null)
				onComplete();
			return false;
		}

		float Ease(float t)
		{
			switch (easeType)
			{
				case EaseType.EaseInCubic:
					return t * t * t;
				case EaseType.EaseOutCubic:
					t -= 1f;
					return t * t * t + 1f;
				case EaseType.EaseInOutCubic:
					return t < 0.5f ? 4f * t * t * t : 1f + 4f * (t - 1f) * (t - 1f) * (t - 1f);
				default:
					return t >= 1f ? 1f : 1f - Mathf.Pow(2f, -10f * t);
			}
		}

		// Numbers given for a float member become floats.
		static object Convert(object value, object like)
		{
			if (like is float && !(value is float))
				return System.Convert.ToSingle(value);
			return value;
		}

		// With add set, a + b; else a moved toward b by t.
		static object Lerp(object a, object b, float t, bool add)
		{
			if (a is float)
				return add ? (float)a + (float)b : (float)a + ((float)b - (float)a) * t;
			if (a is Vector3)
				return add ? (Vector3)a + (Vector3)b : (Vector3)a + ((Vector3)b - (Vector3)a) * t;
			if (a is Color)
				return add ? (Color)a + (Color)b : (Color)a + ((Color)b - (Color)a) * t;
			throw new NotSupportedException("HOTween: cannot tween a " + a.GetType().Name);
		}

		object Get(MemberInfo member)
		{
			PropertyInfo property = member as PropertyInfo;
			return property != null ? property.GetValue(target, null) : ((FieldInfo)member).GetValue(target);
		}

		void Set(MemberInfo member, object value)
		{
			PropertyInfo property = member as PropertyInfo;
			if (property != null)
				property.SetValue(target, value, null);
			else
				((FieldInfo)member).SetValue(target, value);
		}
	}
}
