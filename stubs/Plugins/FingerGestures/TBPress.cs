// Stand-in for FingerGestures' TBPress: raises OnPress when a finger presses the object.
using UnityEngine;

public class TBPress : TBComponent
{
	public event EventHandler<TBPress> OnPress;

	/// <summary>
	/// What the input manager calls when a finger presses the object.
	/// </summary>
	public void RaisePress(int fingerIndex, Vector2 fingerPos)
	{
		Raise(OnPress, this, fingerIndex, fingerPos);
	}
}
