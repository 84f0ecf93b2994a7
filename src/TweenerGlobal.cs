using UnityEngine;

/// <summary>
/// The tweener every scene shares; made on first use and kept across scene loads.
/// </summary>
public class TweenerGlobal : ME.Tweener
{
	private static TweenerGlobal current;

	public static TweenerGlobal instance
	{
		get
		{
			if (current == null)
			{
				var go = new GameObject("TweenerGlobal");
				DontDestroyOnLoad(go);
				current = go.AddComponent<TweenerGlobal>();
			}
			return current;
		}
	}
}
