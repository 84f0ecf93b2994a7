/*
 * Ease curves for Tweener: each gets start b, distance c, elapsed t and duration d and goes from b
 * at t = 0 to b + c at t = d. Transition answers the end value at once for a duration of zero or
 * less, so no curve divides by zero.
 */
using System;
using UnityEngine;

namespace ME
{
	/// <summary>
	/// The tweener's transitions: value at elapsed of duration, going from start by distance.
	/// </summary>
	public static class Ease
	{
		private class Transition : Tweener.ITransition
		{
			private readonly Func<float, float, float, float, float> function;

			public Transition(Func<float, float, float, float, float> function)
			{
				this.function = function;
			}

			public float interpolate(float start, float distance, float elapsed, float duration)
			{
				if (duration <= 0f)
				{
					return start + distance;
				}
				return this.function(start, distance, elapsed, duration);
			}
		}

		public static readonly Tweener.ITransition Linear = new Transition((b, c, t, d) => c * t / d + b);

		public static readonly Tweener.ITransition InSine = new Transition((b, c, t, d) => -c * Mathf.Cos(t / d * (Mathf.PI / 2f)) + c + b);

		public static readonly Tweener.ITransition OutSine = new Transition((b, c, t, d) => c * Mathf.Sin(t / d * (Mathf.PI / 2f)) + b);

		public static readonly Tweener.ITransition InOutSine = new Transition((b, c, t, d) => -c / 2f * (Mathf.Cos(Mathf.PI * t / d) - 1f) + b);

		public static readonly Tweener.ITransition OutCubic = new Transition((b, c, t, d) =>
		{
			t = t / d - 1f;
			return c * (t * t * t + 1f) + b;
		});

		/// <summary>
		/// The t &gt;= d branch gives the exact end, since at t = d the formula alone reaches only
		/// 1 - 2^-10 of c.
		/// </summary>
		public static readonly Tweener.ITransition OutExpo = new Transition((b, c, t, d) => t >= d ? b + c : c * (-Mathf.Pow(2f, -10f * t / d) + 1f) + b);

		public static readonly Tweener.ITransition InOutElastic = new Transition((b, c, t, d) =>
		{
			if (t <= 0f)
			{
				return b;
			}
			// t now counts half-durations from 0 to 2; after subtracting 1 below, a negative t is
			// the first half.
			t /= d / 2f;
			if (t >= 2f)
			{
				return b + c;
			}
			float p = d * (0.3f * 1.5f);
			float s = p / 4f;
			t -= 1f;
			if (t < 0f)
			{
				return -0.5f * (c * Mathf.Pow(2f, 10f * t) * Mathf.Sin((t * d - s) * (2f * Mathf.PI) / p)) + b;
			}
			return c * Mathf.Pow(2f, -10f * t) * Mathf.Sin((t * d - s) * (2f * Mathf.PI) / p) * 0.5f + c + b;
		});

		public static readonly Tweener.ITransition OutBounce = new Transition(Bounce);

		public static readonly Tweener.ITransition InOutBounce = new Transition((b, c, t, d) =>
		{
			if (t < d / 2f)
			{
				// The first half plays Bounce backwards, mirrored and at half height; both halves
				// meet at b + c/2 when t = d/2.
				return (c - Bounce(0f, c, d - t * 2f, d)) * 0.5f + b;
			}
			return Bounce(0f, c, t * 2f - d, d) * 0.5f + c * 0.5f + b;
		});

		/// <summary>
		/// Four parabolic arcs joined at 1/2.75, 2/2.75 and 2.5/2.75 of the time: at half the
		/// duration the second arc gives 0.765625 of c, and at t = d the last arc gives exactly c.
		/// </summary>
		private static float Bounce(float b, float c, float t, float d)
		{
			t /= d;
			if (t < 1f / 2.75f)
			{
				return c * (7.5625f * t * t) + b;
			}
			if (t < 2f / 2.75f)
			{
				t -= 1.5f / 2.75f;
				return c * (7.5625f * t * t + 0.75f) + b;
			}
			if (t < 2.5f / 2.75f)
			{
				t -= 2.25f / 2.75f;
				return c * (7.5625f * t * t + 0.9375f) + b;
			}
			t -= 2.625f / 2.75f;
			return c * (7.5625f * t * t + 0.984375f) + b;
		}
	}
}
