using System;
using System.Collections;
using UnityEngine;

/// <summary>
/// Extension helpers of the game: waiting for a condition, setting a layer on a whole hierarchy.
/// </summary>
public static class MEExtensions
{
	public static Coroutine WaitFor(this MonoBehaviour mb, Func<bool> condition)
	{
		return mb.StartCoroutine(WaitForCondition(condition));
	}

	private static IEnumerator WaitForCondition(Func<bool> condition)
	{
		while (!condition())
		{
			yield return null;
		}
	}

	public static void SetLayers(this GameObject go, int layer)
	{
		go.layer = layer;
		foreach (Transform child in go.transform)
		{
			child.gameObject.SetLayers(layer);
		}
	}
}
