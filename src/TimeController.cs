/*
 * Scales Unity's frame delta by a shared static timeScale, default 1.
 */
using UnityEngine;

public class TimeController : MonoBehaviour
{
	public static float timeScale = 1;

	public static float deltaTime
	{
		get
		{
			return Time.deltaTime * timeScale;
		}
	}
}
