// Stand-in for FingerGestures' global finger events: OnFingerUp when any finger lifts; there
// are no touches here.
using UnityEngine;

public class FingerGestures
{
	public delegate void FingerUpEventHandler(int fingerIndex, Vector2 fingerPos, float timeHeldDown);

	public static event FingerUpEventHandler OnFingerUp;

}
