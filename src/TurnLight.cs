/*
 * Blinks the halo through a self-restarting coroutine: each round waits delayOn while lit or
 * delayOff while dark, then flips the state.
 */
using UnityEngine;
using System.Collections;

public class TurnLight : MonoBehaviour 
{
	public float delayOn = 0.5f;
	public float delayOff = 0.2f;
	
	public GameObject halo;
	public bool playOnAwake;
	
	private bool on;
	
	void OnEnable() 
	{
		if (playOnAwake)
			Play();
	}

	void OnDisable()
	{
		StopAllCoroutines();
	}
	
	public void Play()
	{
		StartCoroutine(PlayIteration());
	}
	
	public void Stop()
	{
		// Unlike OnDisable, Stop also forces the halo off.
		StopAllCoroutines();
		
		TurnOff();
	}

	private IEnumerator PlayIteration()
	{
		yield return new WaitForSeconds(on ? delayOn : delayOff);
		
		on = !on;
		if (on)
			TurnOn();
		else
			TurnOff();
		
		StartCoroutine(PlayIteration());
	}
	
	private void TurnOn()
	{
		halo.SetActive(true);
		
		on = true;
	}
	
	private void TurnOff()
	{
		halo.SetActive(false);
		
		on = false;
	}
}
