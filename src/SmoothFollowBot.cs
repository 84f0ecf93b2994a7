/*
 * Makes this object chase its target along z only, easing toward it in LateUpdate, and turns the
 * remaining gap into sideVelocity. That value yaws the front wheels, rolls the body and yaws the
 * main model, each within its clamp. Start records the rotations that every frame resets to before
 * rotating.
 */
using UnityEngine;

public class SmoothFollowBot : MonoBehaviour
{
	public Transform target;
	public GameObject carBody;
	public GameObject carMain;
	public GameObject[] frontWheels;

    [HideInInspector]
    public float sideVelocity = 0;

	private Quaternion initialQuat;
	private Quaternion initialQuatBody;
	private Quaternion initialQuatMain;


	private Vector3 pos;
	
	public float delayTimer = 0;
	private float timer = 0;

	public float strength = 1f;
	
	public Vector2 wheelClamp = new Vector2(-30, 30);
	public float wheelRotationMultiplier = 2f;
	public Vector2 bodyClamp = new Vector2(-30, 30);
	public float bodyRotationMultiplier = 1f;
	public Vector2 yawClamp = new Vector2(-30, 30);
	public float yawRotationMultiplier = 0.5f;

	[HideInInspector]
	public bool isActive = true;
	
	public float sensitivity = 0.8f;

	
	// Use this for initialization
	void Start ()
    {
		pos = transform.position;
		if (frontWheels != null && frontWheels.Length > 0)
			initialQuat = frontWheels[0].transform.rotation;
		if(carBody)
			initialQuatBody = carBody.transform.localRotation;
		if(carMain)
			initialQuatMain = carMain.transform.rotation;
	}
	
	// Update is called once per frame
	void LateUpdate ()
    {
		if (!target)
			return;
		float t = target.position.z;
		float o = transform.position.z;
		
		
		// With delayTimer set, a gap over 0.5 must last that long before following starts; the
		// timer resets only once the gap closes to 0.5.
		if (delayTimer > 0)
		{
			if (Mathf.Abs (t - o) > 0.5f)
			{
				timer += Time.deltaTime;
				if (timer < delayTimer)
					return;
			}
			else
			{
				timer = 0;
			}
		}
		
		//--- lerp
		float d2 = 10 + sensitivity * 30;
		// With sensitivity 0.8 and strength 1, d2 is 34 and d3 is 6.8, so at 60 fps each frame
		// closes about 11% of the gap.
		float d3 = d2 * 2 / 10 * strength;
		o = Mathf.Lerp(o, t, d3 * Time.deltaTime);
		pos = transform.position;
		pos.z = o;

		transform.position = pos;
		sideVelocity = -(t - o);
		
		foreach(GameObject go in frontWheels)
		{
			// Every wheel is reset to the first wheel's starting world rotation before its clamped
			// yaw is applied.
			go.transform.rotation = initialQuat;
			go.transform.Rotate(0, Mathf.Clamp(sideVelocity * wheelRotationMultiplier, wheelClamp.x, wheelClamp.y), 0);
		}

		if(carBody)
		{
			carBody.transform.localRotation = initialQuatBody;
			// Dividing by 3/d3 multiplies by d3/3, about 2.27 with the defaults above.
			carBody.transform.Rotate(0, 0, Mathf.Clamp(sideVelocity * bodyRotationMultiplier / (3 / d3), bodyClamp.x, bodyClamp.y));
		}
		if(carMain)
		{
			carMain.transform.rotation = initialQuatMain;
			carMain.transform.Rotate(0, Mathf.Clamp(sideVelocity * yawRotationMultiplier/ (3 / d3), yawClamp.x, yawClamp.y), 0);
		}


	}
}
