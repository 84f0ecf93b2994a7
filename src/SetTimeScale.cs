/*
 * Sets Unity's global time scale to the configured value once, on Start.
 */
using UnityEngine;

public class SetTimeScale : MonoBehaviour
{
	public float timeScale = 1f;
	
	void Start()
	{
		Time.timeScale = timeScale;
	}
}
