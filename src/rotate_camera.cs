/*
 * Each click toggles whether subject's x value grows by strength per second each frame.
 */
using UnityEngine;

public class rotate_camera : MonoBehaviour
{
	public cameraOrbit subject;
	public float strength = 10f;
	private bool rotate;

	private void OnClick()
	{
		rotate = !rotate;
	}

	private void Update()
	{
		if (rotate)
		{
			subject.x += strength * Time.deltaTime;
		}
	}
}
