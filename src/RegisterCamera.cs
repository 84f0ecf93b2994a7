/*
 * Registers this object's camera with TBInputManager while enabled and removes it when disabled.
 */
using UnityEngine;

public class RegisterCamera : MonoBehaviourExt {

	public void OnEnable() {
		TBInputManager.AddCamera(camera);
	}
	
	public void OnDisable() {
		TBInputManager.RemoveCamera(camera);
	}
}
