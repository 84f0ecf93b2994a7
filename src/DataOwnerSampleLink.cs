/*
 * Checks every frame until DataOwnerSample.Instance exists, then sets this GameObject as its
 * otherObjects.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Collections;

public class DataOwnerSampleLink : MonoBehaviour {

	private IEnumerator Start () {
		
		while (DataOwnerSample.Instance == null) {
			yield return false;
		}

		DataOwnerSample.Instance.otherObjects = gameObject;
	}
}
