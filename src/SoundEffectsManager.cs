/*
 * Plays one-shot race sounds at world positions. PlaySound takes the clip at the SoundType's index
 * in the clips array of the last awakened instance and checks SoundManager's effects switch and
 * volume. It then plays the clip on an idle pooled AudioSource, creating a new child source when
 * none is idle.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The race's one-shot sounds, one clip per SoundType, played from a pool of sources.
/// </summary>
public class SoundEffectsManager : MonoBehaviour
{
	public enum SoundType
	{
		CarCrash,
		CarHit,
		CarLand,
		HelicopterFly,
		HelicopterShoot,
		NearMiss,
		ObstacleHit,
		PassBy,
		Rewind
	}

	private static SoundEffectsManager instance;

	// Indexed by SoundType.
	public AudioClip[] clips;

	private List<AudioSource> sources = new List<AudioSource>();

	void Awake()
	{
		instance = this;
	}

	public static AudioClip GetAudioClip(SoundType type)
	{
		// Missing clips or a type past the array's end give null, so a short array silences the
		// later types; e.g. five clips leave NearMiss (index 5) and after silent.
		if (instance == null || instance.clips == null || (int)type >= instance.clips.Length)
			return null;
		return instance.clips[(int)type];
	}

	public static void PlaySound(SoundType type, Vector3 position)
	{
		if (instance == null || !SoundManager.GetInstance().enableSFX)
			return;
		AudioClip clip = GetAudioClip(type);
		if (clip == null)
			return;
		AudioSource source = instance.GetFreeSource();
		source.transform.position = position;
		source.clip = clip;
		source.volume = SoundManager.GetInstance().volumeSFX;
		source.loop = false;
		source.Play();
	}

	private AudioSource GetFreeSource()
	{
		// Reuses the first idle source; only when all are busy is another added, so the pool grows
		// to the most sounds playing at once.
		foreach (AudioSource source in sources)
		{
			if (!source.isPlaying)
				return source;
		}
		GameObject go = new GameObject("SoundEffect");
		go.transform.parent = transform;
		AudioSource created = go.AddComponent<AudioSource>();
		sources.Add(created);
		return created;
	}
}
