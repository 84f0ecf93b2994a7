/*
 * Each click toggles continuous rotation of subject. Euler angles of axis × strength accumulate
 * per second, so axis (0,0,1) with strength 10 turns 10 degrees a second about z.
 */
using UnityEngine;

public class rotate_circle : MonoBehaviour
{
	public GameObject subject;
	public Vector3 axis;
	public float strength = 10f;
	private bool rotate;

	private void Start()
	{
	}

	private void OnClick()
	{
		rotate = !rotate;
	}

	private void Update()
	{
		if (rotate)
		{
			subject.transform.Rotate(axis * strength * Time.deltaTime);
		}
	}
}
