// Stand-in for FingerGestures' TBFingerDown: raises OnFingerDown when a finger touches the object.
using UnityEngine;

public class TBFingerDown : TBComponent
{
	public event EventHandler<TBFingerDown> OnFingerDown;

	/// <summary>
	/// What the input manager calls when a finger goes down on the object.
	/// </summary>
	public void RaiseFingerDown(int fingerIndex, Vector2 fingerPos)
	{
		Raise(OnFingerDown, this, fingerIndex, fingerPos);
	}
}
