// Stand-in for the Unity engine: coroutines (YieldInstruction, WaitForSeconds, WaitForEndOfFrame,
// WaitForFixedUpdate, Coroutine, CustomYieldInstruction, AsyncOperation) and Invoke.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
	public class YieldInstruction
	{
	}

	public sealed class WaitForSeconds : YieldInstruction
	{
		internal float m_Seconds;

		public WaitForSeconds(float seconds) { m_Seconds = seconds; }
	}

	public sealed class WaitForEndOfFrame : YieldInstruction
	{
	}

	public sealed class WaitForFixedUpdate : YieldInstruction
	{
	}

	public abstract class CustomYieldInstruction : IEnumerator
	{
		public abstract bool keepWaiting { get; }
		public object Current { get { return null; } }
		public bool MoveNext() { return keepWaiting; }
		public void Reset() { }
	}

	public class AsyncOperation : YieldInstruction
	{
		internal bool m_isDone;
		internal float m_progress;

		public bool isDone { get { return m_isDone; } }
		/// <summary>
		/// Here progress stays 0 until the level load finishes and then becomes 1, whereas Unity
		/// reports values in between and holds at 0.9 while allowSceneActivation is false.
		/// </summary>
		public float progress { get { return m_progress; } }
		public bool allowSceneActivation { get; set; } = true;
	}

	public sealed class Coroutine : YieldInstruction
	{
		internal enum Wait { Frame, Seconds, Fixed, EndOfFrame, Child, Poll }

		internal MonoBehaviour m_owner;
		internal IEnumerator m_routine;
		internal bool m_done;
		internal Wait m_wait;
		internal int m_frame;
		internal long m_stamp;
		internal double m_resumeAt;
		internal Func<bool> m_ready;
		internal List<Coroutine> m_waiters;

		internal Coroutine() { }
	}

	internal static class Coroutines
	{
		static readonly List<Coroutine> s_running = new List<Coroutine>();
		static long s_stamp;

		internal static Coroutine Start(MonoBehaviour owner, IEnumerator routine)
		{
			if (routine == null)
			{
				Debug.LogError("StartCoroutine: the routine is null.");
				return null;
			}
			if (owner.m_destroyed || owner.m_gameObject == null || !owner.m_gameObject.activeInHierarchy)
			{
				Debug.LogError("Coroutine couldn't be started because the the game object '" + owner.name + "' is inactive!");
				return null;
			}
			Coroutine c = new Coroutine { m_owner = owner, m_routine = routine };
			s_running.Add(c);
			Step(c);
			return c;
		}

		// Runs the coroutine up to its next yield and records what it waits for.
		static void Step(Coroutine c)
		{
			while (true)
			{
				if (c.m_done)
					return;
				if (c.m_owner.m_destroyed)
				{
					End(c);
					return;
				}
				bool more;
				try
				{
					more = c.m_routine.MoveNext();
				}
				catch (Exception e)
				{
					Debug.LogException(e, c.m_owner);
					more = false;
				}
				if (c.m_done)
					return;
				if (!more)
				{
					Finish(c);
					return;
				}
				object y = c.m_routine.Current;
				c.m_stamp = ++s_stamp;
				c.m_frame = Time.frameCount;
				c.m_ready = null;
				IEnumerator nested = y as IEnumerator;
				if (nested != null && !(y is CustomYieldInstruction))
				{
					y = Start(c.m_owner, nested);
					if (y == null)
						continue;
				}
				Coroutine child = y as Coroutine;
				if (child != null)
				{
					if (child.m_done)
						continue;
					if (child.m_waiters == null)
						child.m_waiters = new List<Coroutine>();
					child.m_waiters.Add(c);
					c.m_wait = Coroutine.Wait.Child;
					return;
				}
				if (y is WaitForSeconds)
				{
					c.m_wait = Coroutine.Wait.Seconds;
					c.m_resumeAt = Time.s_time + ((WaitForSeconds)y).m_Seconds;
				}
				else if (y is WaitForEndOfFrame)
					c.m_wait = Coroutine.Wait.EndOfFrame;
				else if (y is WaitForFixedUpdate)
					c.m_wait = Coroutine.Wait.Fixed;
				else if (y is AsyncOperation)
				{
					AsyncOperation op = (AsyncOperation)y;
					c.m_wait = Coroutine.Wait.Poll;
					c.m_ready = () => op.isDone;
				}
				else if (y is WWW)
				{
					WWW www = (WWW)y;
					c.m_wait = Coroutine.Wait.Poll;
					c.m_ready = () => www.isDone;
				}
				else if (y is CustomYieldInstruction)
				{
					CustomYieldInstruction ci = (CustomYieldInstruction)y;
					c.m_wait = Coroutine.Wait.Poll;
					c.m_ready = () => !ci.keepWaiting;
				}
				else
					c.m_wait = Coroutine.Wait.Frame;
				return;
			}
		}

		internal static void End(Coroutine c)
		{
			c.m_done = true;
			s_running.Remove(c);
		}

		static void Finish(Coroutine c)
		{
			End(c);
			if (c.m_waiters == null)
				return;
			foreach (Coroutine w in c.m_waiters)
				if (!w.m_done)
					Step(w);
		}

		internal static void Stop(MonoBehaviour owner)
		{
			foreach (Coroutine c in s_running.ToArray())
				if ((object)c.m_owner == owner)
					End(c);
		}

		// Resumes what waits for the frame (null, seconds, polls): after Update.
		internal static void ResumeFrame()
		{
			int frame = Time.frameCount;
			foreach (Coroutine c in s_running.ToArray())
			{
				if (c.m_done || c.m_frame >= frame)
					continue;
				bool ready;
				switch (c.m_wait)
				{
					case Coroutine.Wait.Frame: ready = true; break;
					case Coroutine.Wait.Seconds: ready = Time.s_time >= c.m_resumeAt; break;
					case Coroutine.Wait.Poll: ready = c.m_ready(); break;
					default: ready = false; break;
				}
				if (ready)
					Step(c);
			}
		}

		internal static void Resume(Coroutine.Wait wait)
		{
			long stamp = s_stamp;
			foreach (Coroutine c in s_running.ToArray())
				if (!c.m_done && c.m_wait == wait && c.m_stamp <= stamp)
					Step(c);
		}

		internal static void Clear()
		{
			foreach (Coroutine c in s_running)
				c.m_done = true;
			s_running.Clear();
		}
	}

	internal static class Invokes
	{
		sealed class Entry
		{
			public MonoBehaviour Owner;
			public string Method;
			public double Time;
			public bool Cancelled;
		}

		static readonly List<Entry> s_entries = new List<Entry>();

		internal static void Add(MonoBehaviour owner, string method, float time)
		{
			s_entries.Add(new Entry { Owner = owner, Method = method, Time = UnityEngine.Time.s_time + time });
		}

		internal static void Cancel(MonoBehaviour owner)
		{
			foreach (Entry e in s_entries)
				if ((object)e.Owner == owner)
					e.Cancelled = true;
			s_entries.RemoveAll(e => e.Cancelled);
		}

		internal static void Run()
		{
			foreach (Entry e in s_entries.ToArray())
			{
				if (e.Cancelled || e.Time > UnityEngine.Time.s_time)
					continue;
				if (e.Owner.m_destroyed)
				{
					e.Cancelled = true;
					continue;
				}
				e.Cancelled = true;
				if (Messages.Find(e.Owner.GetType(), e.Method, false) == null)
					Debug.LogError("Trying to Invoke method: " + e.Owner.GetType().Name + "." + e.Method + " couldn't be called.");
				else
					Messages.Send(e.Owner, e.Method);
			}
			s_entries.RemoveAll(e => e.Cancelled);
		}

		internal static void Clear() { s_entries.Clear(); }
	}
}
