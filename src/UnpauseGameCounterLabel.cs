/*
 * Each time the object is enabled it counts down from three while holding time scale at zero and
 * car collisions off, then restores both, unpauses the player car manager, re-enables nitro and
 * deactivates itself.
 */
using UnityEngine;
using System.Collections;

public class UnpauseGameCounterLabel : MonoBehaviour 
{
	public GUIText label;
	int counter = 0;
	
	public void OnEnable()
	{
		counter = 3;
		StartCoroutine(this.CountDown());
	}
	
	public IEnumerator CountDown() {
		float startTime = Time.realtimeSinceStartup;
		Time.timeScale = 0;
		CarController.collisionDetection = false;
		float time = 0;
		while (this.counter >= 1)
		{
			Time.timeScale = 0;
			// Real elapsed time is doubled, so each step lasts half a real second and the three
			// steps take about 1.5 seconds.
			time = (Time.realtimeSinceStartup - startTime) * 2;
			label.text = counter.ToString();
			CarController.collisionDetection = false;
			if (time >= 1) {
				startTime = Time.realtimeSinceStartup;
				time = 0;
				counter--;
			}
			
			yield return false;
		}
		
		CarController.collisionDetection = true;
		Time.timeScale = 1;
		PlayerCarManager.GetInstance().gameIsPaused = false;
		PlayerCarManager.GetInstance().disableNitro(true);
		gameObject.SetActive(false);
		
	}
}
