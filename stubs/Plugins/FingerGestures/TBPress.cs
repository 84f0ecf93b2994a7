// Stand-in for FingerGestures' TBPress: OnPress, for a finger that presses the
// object; there are no touches here.
using UnityEngine;

public class TBPress : TBComponent
{
	public event EventHandler<TBPress> OnPress;

}
