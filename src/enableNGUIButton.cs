/*
 * After time seconds, and once DataOwnerSample.Instance exists, activates gui and deactivates its
 * own object. Start first resets timeScale to 1, since WaitForSeconds counts scaled time and would
 * never elapse at 0.
 */
using System.Collections;
using UnityEngine;

public class enableNGUIButton : MonoBehaviour
{
	public GameObject gui;
	public float time = 0.3f;

	private void Start()
	{
		Time.timeScale = 1f;
		StartCoroutine(WaitAndReturn());
	}

	private IEnumerator WaitAndReturn()
	{
		yield return new WaitForSeconds(time);
		while (DataOwnerSample.Instance == null)
		{
			yield return false;
		}
		gui.SetActive(true);
		base.gameObject.SetActive(false);
	}
}
