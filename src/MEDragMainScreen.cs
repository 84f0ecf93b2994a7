/*
 * Lets the user drag a transform (target, or this object's own) inside the box between minPosition
 * and maxPosition. Drag X moves local X and drag Y moves local Z. On release the transform tweens
 * back to minPosition. If it was more than halfway toward maxPosition, OnClick is sent to this
 * game object. Update works out how close the transform is to maxPosition each frame, fades alpha,
 * and keeps that value for the release check.
 */
using UnityEngine;

public class MEDragMainScreen : TBDrag {
	
	public Transform target;
	
	public Vector3 minPosition;
	public Vector3 maxPosition;
	
	public UIAlpha alpha;
	
	float _maxDistance;
	
	public void OnEnable() {
		_maxDistance = Vector3.Distance(minPosition, maxPosition);
		
		OnDragBegin += OnDragBeginEvent;
		OnDragMove += OnDragMoveEvent;
		OnDragEnd += OnDragEndEvent;
	}
	
	public void OnDisable() {
		OnDragBegin -= OnDragBeginEvent;
		OnDragMove -= OnDragMoveEvent;
		OnDragEnd -= OnDragEndEvent;
	}
	
	void OnDragBeginEvent(TBDrag a) {
		TweenerGlobal.instance.removeTweens(this);
	}
	
	float lastValue;
	void OnDragEndEvent(TBDrag a) {
		
		Transform t = (target) ? target : transform;
		
		TweenerGlobal.instance.removeTweens(this);
		TweenerGlobal.instance.addTween(t, 0.3f, t.localPosition, minPosition).tag(this);
		
		if (lastValue > 0.5f)
			gameObject.SendMessage("OnClick", SendMessageOptions.DontRequireReceiver);
	}

	void OnDragMoveEvent(TBDrag a) {
		Transform t = (target) ? target : transform;
		
		Vector2 move = MoveDelta;
		
		// Screen drag Y is applied to local Z, so the vertical swipe moves the object in depth
		// before clamping.
		Vector3 pos = t.localPosition + new Vector3(move.x, 0, move.y);
		pos.x = Mathf.Clamp(pos.x, minPosition.x, maxPosition.x);
		pos.y = Mathf.Clamp(pos.y, minPosition.y, maxPosition.y);
		pos.z = Mathf.Clamp(pos.z, minPosition.z, maxPosition.z);
		
		t.localPosition = pos;
	}
	
	void Update() {
		{
			Transform t = (target) ? target : transform;
			
			float value = 1;
			float dist = Vector3.Distance(t.localPosition, maxPosition);
			
			// Closeness runs from 0 at minPosition to 1 at maxPosition. Alpha falls from 1 to 0
			// over the first half (value 0.25 gives alpha 0.5) and stays 0 beyond it.
			value = 1 - dist / _maxDistance;
			if (alpha != null)
				alpha.alpha = (value > 0.5f) ? 0 : 1 - value * 2; 
			
			lastValue = value;
		}
	}
}
