/*
 * Copies target's world position each frame whenever target is set.
 */
using UnityEngine;

public class followObjectPosition : MonoBehaviour {
    public Transform target;

	void Update () {
        if (target != null)
        {
            this.transform.position = target.position;
        }
	}
}
