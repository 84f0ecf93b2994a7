// Stand-in for NGUI's NGUITools: the helpers src calls. Sound is not played here.
using UnityEngine;

public static class NGUITools
{
	public static AudioSource PlaySound(AudioClip clip)
	{
		return PlaySound(clip, 1f, 1f);
	}

	/// <summary>
	/// There is no audio output in this stand-in: nothing plays and there is no source to return.
	/// </summary>
	public static AudioSource PlaySound(AudioClip clip, float volume, float pitch)
	{
		return null;
	}

	/// <summary>
	/// A clone of prefab under parent, with identity local position, rotation and scale and the
	/// parent's layer.
	/// </summary>
	public static GameObject AddChild(GameObject parent, GameObject prefab)
	{
		GameObject go = Object.Instantiate(prefab) as GameObject;
		if (go != null && parent != null)
		{
			Transform t = go.transform;
			t.parent = parent.transform;
			t.localPosition = Vector3.zero;
			t.localRotation = Quaternion.identity;
			t.localScale = Vector3.one;
			go.layer = parent.layer;
		}
		return go;
	}

	/// <summary>
	/// Destroys obj; a GameObject is taken off its parent at once, so its siblings no longer count it.
	/// </summary>
	public static void Destroy(Object obj)
	{
		if (obj == null) return;
		GameObject go = obj as GameObject;
		if (go != null) go.transform.parent = null;
		Object.Destroy(obj);
	}

	public static void SetActive(GameObject go, bool state)
	{
		if (go != null) go.SetActive(state);
	}
}
