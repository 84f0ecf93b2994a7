// Stand-in for FingerGestures' TBFingerDown: OnFingerDown, for a finger that touches
// the object; there are no touches here.
using UnityEngine;

public class TBFingerDown : TBComponent
{
	public event EventHandler<TBFingerDown> OnFingerDown;

}
