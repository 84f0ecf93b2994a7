using System;
using System.Collections;
using UnityEngine;

/// <summary>
/// Base of the game's behaviours: typed instantiation, reparenting for UI items, a destroy event
/// and a wait in real time (windows run while Time.timeScale is 0).
/// </summary>
public class MonoBehaviourExt : MonoBehaviour
{
	public enum ParentType
	{
		Default,
		Local
	}

	public event Action<MonoBehaviourExt> OnDestroyEvent;

	public static T Instantiate<T>(T original) where T : UnityEngine.Object
	{
		return (T)UnityEngine.Object.Instantiate((UnityEngine.Object)original);
	}

	public void SetParent(Transform parent)
	{
		this.SetParent(parent, ParentType.Default);
	}

	public void SetParent(Transform parent, ParentType type)
	{
		var tr = this.transform;
		if (type == ParentType.Local)
		{
			// Local keeps the prefab's own local values under the new parent.
			var position = tr.localPosition;
			var rotation = tr.localRotation;
			var scale = tr.localScale;
			tr.parent = parent;
			tr.localPosition = position;
			tr.localRotation = rotation;
			tr.localScale = scale;
		}
		else
		{
			tr.parent = parent;
			tr.localPosition = Vector3.zero;
			tr.localRotation = Quaternion.identity;
			tr.localScale = Vector3.one;
		}
	}

	public virtual void OnDestroy()
	{
		if (this.OnDestroyEvent != null)
		{
			this.OnDestroyEvent(this);
		}
	}

	public IEnumerator WaitForSecondsFixed(float seconds)
	{
		float end = Time.realtimeSinceStartup + seconds;
		while (Time.realtimeSinceStartup < end)
		{
			yield return null;
		}
	}
}
