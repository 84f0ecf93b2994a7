/*
 * Runs tweens each frame from Update: each addTween call wraps the target in a Tween, puts it in
 * one list and returns it so ease, tag and callbacks can be chained before the next frame. Each
 * frame, Step moves the elapsed time, maps it through the ease and applies the value. A Transform
 * tween runs its value from 0 to 1 and blends the from and to it captured at the call. When Step
 * reports the end, Update removes the tween, then calls its complete callback; removeTweens calls
 * the cancel callback instead.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace ME
{
	/// <summary>
	/// The game's tween runner: float, position, rotation and scale tweens over frames, each one
	/// with an ease, a tag to remove it by, and update, complete and cancel callbacks.
	/// </summary>
	public class Tweener : MonoBehaviour
	{
		public interface ITransition
		{
			float interpolate(float start, float distance, float elapsed, float duration);
		}

		private interface IRunningTween
		{
			object Tag { get; }
			bool Step(float deltaTime);
			void Complete();
			void Cancel();
		}

		public class Tween<T> : IRunningTween
		{
			private T target;
			private float duration;
			private float from;
			private float to;
			/// <summary>
			/// Writes the value to the target; it is null for the plain addTween&lt;T&gt;, whose
			/// value reaches the caller only through onUpdate.
			/// </summary>
			private Action<T, float> apply;

			/// <summary>
			/// Linear unless ease is called; the transition is read on every Step, so calling ease
			/// later changes a running tween.
			/// </summary>
			private ITransition transition = Ease.Linear;
			private object tagObject;
			private Action<T, float> updateCallback;
			private Action<T> completeCallback;
			private Action<T> cancelCallback;
			private bool reflected;
			private bool repeated;

			private float elapsed;
			/// <summary>
			/// Set during the way back of a reflected tween; while it is set, Step swaps from and
			/// to.
			/// </summary>
			private bool backwards;

			internal Tween(T target, float duration, float from, float to, Action<T, float> apply)
			{
				this.target = target;
				this.duration = duration;
				this.from = from;
				this.to = to;
				this.apply = apply;
			}

			public Tween<T> ease(ITransition transition)
			{
				this.transition = transition;
				return this;
			}

			public Tween<T> tag(object tag)
			{
				this.tagObject = tag;
				return this;
			}

			public Tween<T> onUpdate(Action<T, float> callback)
			{
				this.updateCallback = callback;
				return this;
			}

			public Tween<T> onComplete(Action<T> callback)
			{
				this.completeCallback = callback;
				return this;
			}

			public Tween<T> onCancel(Action<T> callback)
			{
				this.cancelCallback = callback;
				return this;
			}

			// Appends the way back, from "to" to "from".
			public Tween<T> reflect()
			{
				this.reflected = true;
				return this;
			}

			// Runs again from the start each time it ends, for ever.
			public Tween<T> repeat()
			{
				this.repeated = true;
				return this;
			}

			object IRunningTween.Tag
			{
				get { return this.tagObject; }
			}

			bool IRunningTween.Step(float deltaTime)
			{
				this.elapsed += deltaTime;
				// Clamping makes the last frame land on the end value: with duration 1 and elapsed
				// 1.03, the ease is asked for time 1.
				float time = Mathf.Min(this.elapsed, this.duration);
				float start = this.backwards ? this.to : this.from;
				float end = this.backwards ? this.from : this.to;
				float value = this.duration > 0f ? this.transition.interpolate(start, end - start, time, this.duration) : end;

				if (this.apply != null) this.apply(this.target, value);
				if (this.updateCallback != null) this.updateCallback(this.target, value);

				if (this.elapsed < this.duration) return false;

				// The overshoot past the duration is dropped, so each leg or repeat starts again
				// at zero.
				this.elapsed = 0f;
				if (this.reflected && !this.backwards)
				{
					this.backwards = true;
					return false;
				}
				// With reflect and repeat the tween goes forward, back, forward and so on; with
				// repeat alone each run starts at from again. Either way Step never returns true,
				// so only removeTweens ends it.
				if (this.repeated)
				{
					this.backwards = false;
					return false;
				}
				return true;
			}

			void IRunningTween.Complete()
			{
				if (this.completeCallback != null) this.completeCallback(this.target);
			}

			void IRunningTween.Cancel()
			{
				if (this.cancelCallback != null) this.cancelCallback(this.target);
			}
		}

		private List<IRunningTween> tweens = new List<IRunningTween>();

		public Tween<T> addTween<T>(T target, float duration, float from, float to)
		{
			return this.Add(new Tween<T>(target, duration, from, to, null));
		}

		// Tweens localPosition.
		public Tween<Transform> addTween(Transform target, float duration, Vector3 from, Vector3 to)
		{
			return this.Add(new Tween<Transform>(target, duration, 0f, 1f, (tr, value) => {
				if (tr != null) tr.localPosition = from + (to - from) * value;
			}));
		}

		public Tween<Transform> addTween(Transform target, float duration, Vector3 to)
		{
			// from is the localPosition at the time of this call, not at the first Step.
			return this.addTween(target, duration, target.localPosition, to);
		}

		// Tweens localRotation.
		public Tween<Transform> addTween(Transform target, float duration, Quaternion from, Quaternion to)
		{
			return this.Add(new Tween<Transform>(target, duration, 0f, 1f, (tr, value) => {
				if (tr != null) tr.localRotation = Quaternion.Slerp(from, to, value);
			}));
		}

		public Tween<Transform> addTweenScale(Transform target, float duration, Vector3 from, Vector3 to)
		{
			return this.Add(new Tween<Transform>(target, duration, 0f, 1f, (tr, value) => {
				if (tr != null) tr.localScale = from + (to - from) * value;
			}));
		}

		public Tween<Transform> addTweenScale(Transform target, float duration, Vector3 to)
		{
			return this.addTweenScale(target, duration, target.localScale, to);
		}

		// Removes every tween whose tag is this very object, and calls their cancel callbacks.
		public void removeTweens(object tag)
		{
			// Tags match by reference, so two boxings of the same int never match, and a null tag
			// removes every untagged tween. The list is emptied before any cancel callback runs.
			var removed = this.tweens.FindAll(tween => object.ReferenceEquals(tween.Tag, tag));
			this.tweens.RemoveAll(tween => object.ReferenceEquals(tween.Tag, tag));
			foreach (var tween in removed)
			{
				tween.Cancel();
			}
		}

		private Tween<T> Add<T>(Tween<T> tween)
		{
			this.tweens.Add(tween);
			return tween;
		}

		void Update()
		{
			float deltaTime = Time.deltaTime;
			// Callbacks may add or remove tweens, so the frame walks over a copy.
			foreach (var tween in this.tweens.ToArray())
			{
				// Skips a tween that a callback removed earlier in this frame.
				if (!this.tweens.Contains(tween)) continue;
				// If the tween's own callbacks removed it during Step, Remove fails and Complete
				// is not called.
				if (tween.Step(deltaTime) && this.tweens.Remove(tween))
				{
					tween.Complete();
				}
			}
		}
	}
}
