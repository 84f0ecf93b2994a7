/*
 * Keeps a HUD element over a world object. Each frame it projects fixedToObject through
 * alignToCamera into viewport space, records whether that point lies inside the view, and moves
 * the element to the same viewport point of hudCamera.
 */
using UnityEngine;

public class HUDItem : MonoBehaviourExt {

	public Transform fixedToObject;
	public Camera alignToCamera;
	public Camera hudCamera;

	private bool isVisible = true;
	private Vector3 realPosition = Vector3.zero;

	public bool IsVisible (){

		return isVisible;
	}

	private void SetVisible ( bool state ){

		isVisible = state;
	}

	public Vector3 GetPosition (){ return realPosition; }

	public void SetPosition( Vector3 position ){

		realPosition = position;
		transform.localPosition = position;
	}

	public void Reposition () { 
		if (fixedToObject != null){
			Vector3 targetPos = fixedToObject.position;
			Vector3 screenPoint = alignToCamera.WorldToViewportPoint(targetPos);
			// To count as visible, the point must be in front of the camera and strictly inside
			// the 0–1 viewport range on both axes; nothing here hides the element.
			bool visible = screenPoint.z > 0f && screenPoint.x > 0f && screenPoint.x < 1f && screenPoint.y > 0f && screenPoint.y < 1f;

			if ( isVisible != visible ){
				SetVisible ( visible );
			}

			Vector3 worldPoint = hudCamera.ViewportToWorldPoint(screenPoint);
			transform.position = worldPoint;
			// The local z is reset to 0 after placement, and realPosition is not touched.
			screenPoint = transform.localPosition;
			screenPoint.z = 0;
			transform.localPosition = screenPoint;
		}
	}
	public void Update () {
		Reposition ();
	}
}
