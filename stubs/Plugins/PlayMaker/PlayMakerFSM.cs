// Stand-in for PlayMaker's PlayMakerFSM: the state machine component, with its variables. Its
// states and transitions are editor data that the repo doesn't hold, so an event sent to it has
// no transition to take.
using HutongGames.PlayMaker;
using UnityEngine;

public class PlayMakerFSM : MonoBehaviour
{
	readonly FsmVariables fsmVariables = new FsmVariables();

	public FsmVariables FsmVariables
	{
		get { return fsmVariables; }
	}

	public void SendEvent(string eventName)
	{
	}
}
