// Stand-in for FingerGestures' TBTap: raises OnTap when the object is tapped.
using UnityEngine;

public class TBTap : TBComponent
{
	public event EventHandler<TBTap> OnTap;

	public void RaiseTap(int fingerIndex, Vector2 fingerPos, int tapCount)
	{
		Raise(OnTap, this, fingerIndex, fingerPos);
	}
}
