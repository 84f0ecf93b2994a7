// Stand-in for FingerGestures' TBComponent: the base of the toolbox gesture components. It keeps
// the finger that raised the last event, and carries the game's own `type` field.
using UnityEngine;

public abstract class TBComponent : MonoBehaviour
{
	public delegate void EventHandler<T>(T sender) where T : TBComponent;

	// The game's own addition: which window event this component stands for.
	public EventHandlerType type;

	public int FingerIndex { get; protected set; }

	public Vector2 FingerPos { get; protected set; }

	protected void Raise<T>(EventHandler<T> handler, T sender, int fingerIndex, Vector2 fingerPos) where T : TBComponent
	{
		FingerIndex = fingerIndex;
		FingerPos = fingerPos;
		if (handler != null)
			handler(sender);
	}
}
