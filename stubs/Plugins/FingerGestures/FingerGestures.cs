// Stand-in for FingerGestures' global finger events: OnFingerUp when any finger lifts.
using UnityEngine;

public class FingerGestures
{
	public delegate void FingerUpEventHandler(int fingerIndex, Vector2 fingerPos, float timeHeldDown);

	public static event FingerUpEventHandler OnFingerUp;

	/// <summary>
	/// What the input layer calls when a finger lifts.
	/// </summary>
	public static void RaiseFingerUp(int fingerIndex, Vector2 fingerPos, float timeHeldDown)
	{
		if (OnFingerUp != null)
			OnFingerUp(fingerIndex, fingerPos, timeHeldDown);
	}
}
