/*
 * Plays a list of Animation scenes one after another, then loads a named level.
 */
using UnityEngine;
using System.Collections.Generic;

public class IntroLogic : MonoBehaviour {

	public List<Animation> scenes;
	public string SceneToLoad;
	
	private int currentIndex;
	private float switchTime;
	private float timer;
	
	void Start()
	{
		scenes [0].Play ();
		switchTime = scenes [0].clip.length;
	}
	
	void Update () 
	{
		timer += Time.deltaTime;
		if (timer > switchTime) {
			if (currentIndex < scenes.Count - 1)
			{
				scenes[currentIndex].Stop();
				scenes[currentIndex].gameObject.SetActive(false);
				currentIndex++;
				scenes[currentIndex].gameObject.SetActive(true);
				// Cumulative, matching the timer, which is never reset: clips of 2s and 3s switch
				// at 2s and reach the level load after 5s.
				switchTime += scenes[currentIndex].clip.length;
				scenes[currentIndex].Play();
			}
			else
			{
				Application.LoadLevel(SceneToLoad);
			}
		}
	}
}
