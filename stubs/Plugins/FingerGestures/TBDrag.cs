// Stand-in for FingerGestures' TBDrag: raises OnDragBegin, OnDragMove (with MoveDelta, the move
// since the last event) and OnDragEnd while a finger drags the object.
using UnityEngine;

public class TBDrag : TBComponent
{
	public event EventHandler<TBDrag> OnDragBegin;
	public event EventHandler<TBDrag> OnDragMove;
	public event EventHandler<TBDrag> OnDragEnd;

	public Vector2 MoveDelta { get; private set; }

	/// <summary>
	/// What the input manager calls when a finger starts dragging the object.
	/// </summary>
	public void RaiseDragBegin(int fingerIndex, Vector2 fingerPos)
	{
		MoveDelta = Vector2.zero;
		Raise(OnDragBegin, this, fingerIndex, fingerPos);
	}

	/// <summary>
	/// What the input manager calls when the dragging finger moves by delta.
	/// </summary>
	public void RaiseDragMove(Vector2 fingerPos, Vector2 delta)
	{
		MoveDelta = delta;
		Raise(OnDragMove, this, FingerIndex, fingerPos);
	}

	/// <summary>
	/// What the input manager calls when the dragging finger lifts.
	/// </summary>
	public void RaiseDragEnd(Vector2 fingerPos)
	{
		MoveDelta = Vector2.zero;
		Raise(OnDragEnd, this, FingerIndex, fingerPos);
	}
}
