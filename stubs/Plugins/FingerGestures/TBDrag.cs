// Stand-in for FingerGestures' TBDrag: the drag events (OnDragBegin, OnDragMove with MoveDelta,
// OnDragEnd). There are no touches here, so nothing drags.
using UnityEngine;

public class TBDrag : TBComponent
{
	public event EventHandler<TBDrag> OnDragBegin;
	public event EventHandler<TBDrag> OnDragMove;
	public event EventHandler<TBDrag> OnDragEnd;

	public Vector2 MoveDelta { get; private set; }
}
