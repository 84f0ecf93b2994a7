// Stand-in for the Unity engine: audio, animation and particles. They hold what is set and know
// whether they play; no sound is made, nothing is animated or emitted.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
	public sealed class AudioClip : Object
	{
		public float length;
		public int samples;
		public int channels = 1;
		public int frequency = 44100;
		public bool isReadyToPlay = true;
	}

	public sealed class AudioSource : Behaviour
	{
		public AudioClip clip;
		public bool loop;
		public float volume = 1f;
		public float pitch = 1f;
		public bool mute;
		public bool playOnAwake = true;
		public bool bypassEffects;
		public float panLevel = 1f;
		public float pan;
		public float spatialBlend;
		public float minDistance = 1f;
		public float maxDistance = 500f;
		public float dopplerLevel = 1f;
		public int priority = 128;
		public bool ignoreListenerVolume;
		public bool ignoreListenerPause;
		public AudioRolloffMode rolloffMode;
		private bool m_Playing;
		private bool m_Paused;
		private float m_StartTime;
		private float m_Time;

		// True from Play to Stop; a one-shot clip of known length ends when its length has passed.
		public bool isPlaying
		{
			get
			{
				if (!this.m_Playing || this.m_Paused)
				{
					return false;
				}
				if (!this.loop && this.clip != null && this.clip.length > 0f && this.Elapsed() >= this.clip.length)
				{
					this.m_Playing = false;
					return false;
				}
				return true;
			}
		}

		public float time
		{
			get
			{
				if (!this.m_Playing || this.m_Paused)
				{
					return this.m_Time;
				}
				float t = this.Elapsed();
				if (this.clip != null && this.clip.length > 0f)
				{
					t = this.loop ? Mathf.Repeat(t, this.clip.length) : Mathf.Min(t, this.clip.length);
				}
				return t;
			}
			set
			{
				this.m_Time = value;
				this.m_StartTime = Time.time;
			}
		}

		private float Elapsed()
		{
			return this.m_Time + (Time.time - this.m_StartTime) * Mathf.Abs(this.pitch);
		}

		public void Play()
		{
			if (this.clip == null)
			{
				return;
			}
			if (!this.m_Paused)
			{
				this.m_Time = 0f;
			}
			this.m_StartTime = Time.time;
			this.m_Playing = true;
			this.m_Paused = false;
		}

		public void Play(ulong delay)
		{
			this.Play();
		}

		public void PlayDelayed(float delay)
		{
			this.Play();
		}

		public void PlayOneShot(AudioClip clip)
		{
		}

		public void PlayOneShot(AudioClip clip, float volumeScale)
		{
		}

		public void Stop()
		{
			this.m_Playing = false;
			this.m_Paused = false;
			this.m_Time = 0f;
		}

		public void Pause()
		{
			if (this.m_Playing && !this.m_Paused)
			{
				this.m_Time = this.time;
				this.m_Paused = true;
			}
		}

		public static void PlayClipAtPoint(AudioClip clip, Vector3 position)
		{
		}

		public static void PlayClipAtPoint(AudioClip clip, Vector3 position, float volume)
		{
		}
	}

	public sealed class AudioListener : Behaviour
	{
		public static float volume = 1f;
		public static bool pause;
	}

	public sealed class AnimationClip : Object
	{
		public float length;
		public float frameRate = 60f;
		public WrapMode wrapMode;
		public Bounds localBounds;

		public void SetCurve(string relativePath, Type type, string propertyName, AnimationCurve curve)
		{
		}

		public void ClearCurves()
		{
		}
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
		public AnimationBlendMode blendMode;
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

		public float length { get { return this.clip != null ? this.clip.length : 0f; } }

		public float time
		{
			get { return this.enabled ? this.m_Time + (Time.time - this.m_StartTime) * this.speed : this.m_Time; }
			set
			{
				this.m_Time = value;
				this.m_StartTime = Time.time;
			}
		}

		public float normalizedTime
		{
			get { return this.length > 0f ? this.time / this.length : 0f; }
			set { this.time = value * this.length; }
		}

		public float normalizedSpeed
		{
			get { return this.length > 0f ? this.speed / this.length : 0f; }
			set { this.speed = value * this.length; }
		}

		internal void Start()
		{
			this.enabled = true;
			this.weight = 1f;
			this.time = 0f;
		}

		// A clamped state of known length ends once its length has played.
		internal bool Running(WrapMode defaultMode)
		{
			if (!this.enabled)
			{
				return false;
			}
			WrapMode mode = this.wrapMode == WrapMode.Default ? defaultMode : this.wrapMode;
			if ((mode == WrapMode.Once || mode == WrapMode.Default) && this.length > 0f && Mathf.Abs(this.time) >= this.length)
			{
				this.enabled = false;
				this.m_Time = 0f;
				return false;
			}
			return true;
		}
	}

	public sealed class Animation : Behaviour, IEnumerable
	{
		public AnimationClip clip;
		public bool playAutomatically = true;
		public WrapMode wrapMode;
		public bool animatePhysics;
		public AnimationCullingType cullingType;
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
						c.blendMode = s.blendMode;
						own.Add(c);
					}
					this.m_States = own;
					this.m_StatesOwnerId = this.GetInstanceID();
				}
				return this.m_States;
			}
		}

		// There are no imported clips: a state asked for by name is made empty.
		public AnimationState this[string name]
		{
			get { return this.State(name); }
		}

		public bool isPlaying
		{
			get
			{
				foreach (AnimationState s in this.States)
				{
					if (s.Running(this.wrapMode))
					{
						return true;
					}
				}
				return false;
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

		public bool IsPlaying(string name)
		{
			foreach (AnimationState s in this.States)
			{
				if (s.name == name)
				{
					return s.Running(this.wrapMode);
				}
			}
			return false;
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

		public bool Play(string animation)
		{
			return this.Play(animation, PlayMode.StopSameLayer);
		}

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

		public void CrossFade(string animation)
		{
			this.Play(animation);
		}

		public void CrossFade(string animation, float fadeLength)
		{
			this.Play(animation);
		}

		public void CrossFade(string animation, float fadeLength, PlayMode mode)
		{
			this.Play(animation, mode);
		}

		public void Blend(string animation)
		{
			this.Blend(animation, 1f, 0.3f);
		}

		public void Blend(string animation, float targetWeight)
		{
			this.Blend(animation, targetWeight, 0.3f);
		}

		public void Blend(string animation, float targetWeight, float fadeLength)
		{
			AnimationState s = this.State(animation);
			if (!s.enabled)
			{
				s.Start();
			}
			s.weight = targetWeight;
		}

		public AnimationState PlayQueued(string animation)
		{
			AnimationState s = this.State(animation);
			if (!this.isPlaying)
			{
				s.Start();
			}
			return s;
		}

		public void Stop()
		{
			foreach (AnimationState s in this.States)
			{
				s.enabled = false;
				s.m_Time = 0f;
			}
		}

		public void Stop(string name)
		{
			AnimationState s = this.State(name);
			s.enabled = false;
			s.m_Time = 0f;
		}

		public void Rewind()
		{
			foreach (AnimationState s in this.States)
			{
				s.time = 0f;
			}
		}

		public void Rewind(string name)
		{
			this.State(name).time = 0f;
		}

		public void Sample()
		{
		}

		public void AddClip(AnimationClip clip, string newName)
		{
			AnimationState s = this.State(newName);
			s.clip = clip;
			if (clip != null)
			{
				s.wrapMode = clip.wrapMode;
			}
		}

		public void RemoveClip(string clipName)
		{
			this.States.RemoveAll(s => s.name == clipName);
		}

		public AnimationClip GetClip(string name)
		{
			foreach (AnimationState s in this.States)
			{
				if (s.name == name)
				{
					return s.clip;
				}
			}
			return null;
		}

		public int GetClipCount()
		{
			return this.States.Count;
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
		public bool playOnAwake = true;
		public bool enableEmission = true;
		public float emissionRate = 10f;
		public float startDelay;
		public float startSpeed = 5f;
		public float startSize = 1f;
		public Color startColor = Color.white;
		public float startLifetime = 5f;
		public float startRotation;
		public float gravityModifier;
		public float playbackSpeed = 1f;
		public int maxParticles = 1000;
		public float time;
		public uint randomSeed;
		public ParticleSystemSimulationSpace simulationSpace;
		private bool m_Playing;
		private bool m_Paused;
		private int m_Count;

		public bool isPlaying { get { return this.m_Playing && !this.m_Paused; } }
		public bool isStopped { get { return !this.m_Playing && !this.m_Paused; } }
		public bool isPaused { get { return this.m_Paused; } }
		public int particleCount { get { return this.m_Count; } }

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
				p.m_Paused = false;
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
				p.m_Paused = false;
			}
		}

		public void Pause()
		{
			this.Pause(true);
		}

		public void Pause(bool withChildren)
		{
			foreach (ParticleSystem p in this.All(withChildren))
			{
				if (p.m_Playing)
				{
					p.m_Paused = true;
				}
			}
		}

		public void Clear()
		{
			this.Clear(true);
		}

		public void Clear(bool withChildren)
		{
			foreach (ParticleSystem p in this.All(withChildren))
			{
				p.m_Count = 0;
			}
		}

		public bool IsAlive()
		{
			return this.IsAlive(true);
		}

		public bool IsAlive(bool withChildren)
		{
			foreach (ParticleSystem p in this.All(withChildren))
			{
				if (p.m_Playing || p.m_Count > 0)
				{
					return true;
				}
			}
			return false;
		}

		public void Emit(int count)
		{
			this.m_Count = Math.Min(this.maxParticles, this.m_Count + Math.Max(0, count));
		}

		public void Simulate(float t)
		{
			this.Simulate(t, true, true);
		}

		public void Simulate(float t, bool withChildren)
		{
			this.Simulate(t, withChildren, true);
		}

		public void Simulate(float t, bool withChildren, bool restart)
		{
			foreach (ParticleSystem p in this.All(withChildren))
			{
				p.time = restart ? t : p.time + t;
				p.m_Paused = true;
			}
		}
	}
}
