/*
 * Waits two frames after start, then calls DataOwnerSample.SetActive once.
 */
using UnityEngine;
using System.Collections;

public class DataOwnerSampleActivate : MonoBehaviour {

	private IEnumerator Start () {
		
		yield return false;
		yield return false;

		DataOwnerSample.SetActive();
	}
}
