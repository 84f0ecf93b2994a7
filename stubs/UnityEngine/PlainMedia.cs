// Stand-in for the Unity engine: audio, animation and particles. They hold what is set and know
// whether they play; no sound is made, nothing is animated or emitted.
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
	public sealed class AudioClip : Object
	{
		public float length;
	}

	public sealed class AudioSource : Behaviour
	{
		public AudioClip clip;
		public bool loop;
		public float volume = 1f;
		public bool mute;
		private bool m_Playing;
		private float m_StartTime;

		// True from Play to Stop; a one-shot clip of known length ends when its length has passed.
		public bool isPlaying
		{
			get
			{
				if (!this.m_Playing)
				{
					return false;
				}
				if (!this.loop && this.clip != null && this.clip.length > 0f && Time.time - this.m_StartTime >= this.clip.length)
				{
					this.m_Playing = false;
					return false;
				}
				return true;
			}
		}

		public void Play()
		{
			if (this.clip == null)
			{
				return;
			}
			this.m_StartTime = Time.time;
			this.m_Playing = true;
		}

		public void Stop()
		{
			this.m_Playing = false;
		}
	}

	public sealed class AnimationClip : Object
	{
		public float length;
		public WrapMode wrapMode;
	}

	public sealed class AnimationState
	{
		public string name;
		public AnimationClip clip;
		public bool enabled;
		public float speed = 1f;
		public float weight;
		public int layer;
		public WrapMode wrapMode;
		internal float m_Time;
		internal float m_StartTime;

		internal AnimationState(AnimationClip clip, string name)
		{
			this.clip = clip;
			this.name = name;
			if (clip != null)
			{
				this.wrapMode = clip.wrapMode;
			}
		}

		public float time
		{
			get { return this.enabled ? this.m_Time + (Time.time - this.m_StartTime) * this.speed : this.m_Time; }
			set
			{
				this.m_Time = value;
				this.m_StartTime = Time.time;
			}
		}

		internal void Start()
		{
			this.enabled = true;
			this.weight = 1f;
			this.time = 0f;
		}
	}

	public sealed class Animation : Behaviour, IEnumerable
	{
		public AnimationClip clip;
		private List<AnimationState> m_States = new List<AnimationState>();
		private int m_StatesOwnerId;

		// A copy made by Instantiate shares its original's list: it takes copies of the states first.
		private List<AnimationState> States
		{
			get
			{
				if (this.m_StatesOwnerId != this.GetInstanceID())
				{
					List<AnimationState> own = new List<AnimationState>();
					foreach (AnimationState s in this.m_States)
					{
						AnimationState c = new AnimationState(s.clip, s.name);
						c.speed = s.speed;
						c.layer = s.layer;
						c.wrapMode = s.wrapMode;
						own.Add(c);
					}
					this.m_States = own;
					this.m_StatesOwnerId = this.GetInstanceID();
				}
				return this.m_States;
			}
		}

		private AnimationState State(string name)
		{
			foreach (AnimationState s in this.States)
			{
				if (s.name == name)
				{
					return s;
				}
			}
			AnimationClip c = this.clip != null && this.clip.name == name ? this.clip : null;
			AnimationState state = new AnimationState(c, name);
			this.States.Add(state);
			return state;
		}

		private AnimationState DefaultState()
		{
			if (this.clip != null)
			{
				return this.State(this.clip.name);
			}
			return this.States.Count > 0 ? this.States[0] : null;
		}

		public bool Play()
		{
			return this.Play(PlayMode.StopSameLayer);
		}

		public bool Play(PlayMode mode)
		{
			AnimationState s = this.DefaultState();
			if (s == null)
			{
				return false;
			}
			return this.Play(s.name, mode);
		}

		/// <summary>
		/// Any name plays here: an unknown name gets a new state with no clip and the call gives
		/// true, whereas Unity finds no such state, warns and gives false.
		/// </summary>
		public bool Play(string animation, PlayMode mode)
		{
			AnimationState s = this.State(animation);
			foreach (AnimationState other in this.States)
			{
				if (other != s && (mode == PlayMode.StopAll || other.layer == s.layer))
				{
					other.enabled = false;
				}
			}
			s.Start();
			return true;
		}

		public void Stop()
		{
			foreach (AnimationState s in this.States)
			{
				s.enabled = false;
				s.m_Time = 0f;
			}
		}

		public void Rewind()
		{
			foreach (AnimationState s in this.States)
			{
				s.time = 0f;
			}
		}

		/// <summary>
		/// Does nothing in this stub, whereas Unity's Sample applies the current animation state to
		/// the object at once.
		/// </summary>
		public void Sample()
		{
		}

		public IEnumerator GetEnumerator()
		{
			return new List<AnimationState>(this.States).GetEnumerator();
		}
	}

	public sealed class ParticleSystem : Component
	{
		public float duration = 5f;
		public bool loop = true;
		public bool enableEmission = true;
		public float startSpeed = 5f;
		public float startLifetime = 5f;
		private bool m_Playing;

		private IEnumerable<ParticleSystem> All(bool withChildren)
		{
			if (!withChildren)
			{
				return new ParticleSystem[] { this };
			}
			return this.GetComponentsInChildren<ParticleSystem>(true);
		}

		public void Play()
		{
			this.Play(true);
		}

		public void Play(bool withChildren)
		{
			foreach (ParticleSystem p in this.All(withChildren))
			{
				p.m_Playing = true;
			}
		}

		public void Stop()
		{
			this.Stop(true);
		}

		public void Stop(bool withChildren)
		{
			foreach (ParticleSystem p in this.All(withChildren))
			{
				p.m_Playing = false;
			}
		}

		public bool IsAlive(bool withChildren)
		{
			foreach (ParticleSystem p in this.All(withChildren))
			{
				if (p.m_Playing)
				{
					return true;
				}
			}
			return false;
		}
	}
}
