// Stand-in for the Unity engine: Random (a seeded xorshift generator), AnimationCurve and Keyframe.
using System;

namespace UnityEngine
{
	public sealed class Random
	{
		private static uint s_X;
		private static uint s_Y;
		private static uint s_Z;
		private static uint s_W;
		private static int s_Seed;
		private static readonly object s_Lock = new object();

		static Random()
		{
			Seed(Environment.TickCount);
		}

		public static int seed
		{
			get { return s_Seed; }
			set
			{
				lock (s_Lock)
				{
					Seed(value);
				}
			}
		}

		private static void Seed(int value)
		{
			s_Seed = value;
			s_X = (uint)value;
			s_Y = s_X * 1812433253u + 1u;
			s_Z = s_Y * 1812433253u + 1u;
			s_W = s_Z * 1812433253u + 1u;
			if ((s_X | s_Y | s_Z | s_W) == 0)
			{
				s_W = 1u;
			}
		}

		private static uint Next()
		{
			lock (s_Lock)
			{
				uint t = s_X ^ (s_X << 11);
				s_X = s_Y;
				s_Y = s_Z;
				s_Z = s_W;
				s_W = s_W ^ (s_W >> 19) ^ t ^ (t >> 8);
				return s_W;
			}
		}

		// In [0, 1], both ends included.
		public static float value
		{
			get { return (Next() & 0x7FFFFF) / (float)0x7FFFFF; }
		}

		public static float Range(float min, float max)
		{
			return min + (max - min) * value;
		}

		// max excluded; when max < min the result lies in (max, min].
		public static int Range(int min, int max)
		{
			if (min == max)
			{
				return min;
			}
			if (min < max)
			{
				return (int)(min + (long)(Next() % (uint)((long)max - min)));
			}
			return (int)(min - (long)(Next() % (uint)((long)min - max)));
		}
	}

	/// <summary>
	/// There is no (time, value) constructor, unlike Unity's Keyframe; set time and value through
	/// the properties.
	/// </summary>
	public struct Keyframe
	{
		private float m_Time;
		private float m_Value;
		private float m_InTangent;
		private float m_OutTangent;

		public float time { get { return this.m_Time; } set { this.m_Time = value; } }
		public float value { get { return this.m_Value; } set { this.m_Value = value; } }
		public float inTangent { get { return this.m_InTangent; } set { this.m_InTangent = value; } }
		public float outTangent { get { return this.m_OutTangent; } set { this.m_OutTangent = value; } }
	}

	[Serializable]
	public sealed class AnimationCurve
	{
		private Keyframe[] m_Keys;
		public WrapMode preWrapMode = WrapMode.ClampForever;
		public WrapMode postWrapMode = WrapMode.ClampForever;

		public AnimationCurve(params Keyframe[] keys)
		{
			this.keys = keys;
		}

		public AnimationCurve()
		{
			this.m_Keys = new Keyframe[0];
		}

		public Keyframe[] keys
		{
			get { return (Keyframe[])this.m_Keys.Clone(); }
			set
			{
				this.m_Keys = value == null ? new Keyframe[0] : (Keyframe[])value.Clone();
				Array.Sort(this.m_Keys, (a, b) => a.time.CompareTo(b.time));
			}
		}

		public float Evaluate(float time)
		{
			int n = this.m_Keys.Length;
			if (n == 0)
			{
				return 0f;
			}
			if (n == 1)
			{
				return this.m_Keys[0].value;
			}
			float start = this.m_Keys[0].time;
			float end = this.m_Keys[n - 1].time;
			float span = end - start;
			if (time < start)
			{
				time = Wrap(this.preWrapMode, time, start, span);
			}
			else if (time > end)
			{
				time = Wrap(this.postWrapMode, time, start, span);
			}
			if (time <= start)
			{
				return this.m_Keys[0].value;
			}
			if (time >= end)
			{
				return this.m_Keys[n - 1].value;
			}
			int i = 1;
			while (this.m_Keys[i].time < time)
			{
				i++;
			}
			return Hermite(this.m_Keys[i - 1], this.m_Keys[i], time);
		}

		private static float Wrap(WrapMode mode, float time, float start, float span)
		{
			if (span <= 0f)
			{
				return start;
			}
			if (mode == WrapMode.Loop)
			{
				return start + Mathf.Repeat(time - start, span);
			}
			if (mode == WrapMode.PingPong)
			{
				return start + Mathf.PingPong(time - start, span);
			}
			return time;
		}

		// Cubic Hermite between two keys with their tangents; an infinite tangent holds the left value.
		private static float Hermite(Keyframe a, Keyframe b, float time)
		{
			float dt = b.time - a.time;
			if (dt <= 0f)
			{
				return b.value;
			}
			if (float.IsInfinity(a.outTangent) || float.IsInfinity(b.inTangent))
			{
				return a.value;
			}
			float t = (time - a.time) / dt;
			float t2 = t * t;
			float t3 = t2 * t;
			float h00 = 2f * t3 - 3f * t2 + 1f;
			float h10 = t3 - 2f * t2 + t;
			float h01 = -2f * t3 + 3f * t2;
			float h11 = t3 - t2;
			return h00 * a.value + h10 * dt * a.outTangent + h01 * b.value + h11 * dt * b.inTangent;
		}
	}
}
