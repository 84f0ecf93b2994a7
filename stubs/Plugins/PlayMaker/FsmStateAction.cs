// Stand-in for PlayMaker's FsmStateAction: the base of a state's actions, with the hooks a state
// machine calls (Reset, OnEnter, OnUpdate, OnExit) and Finish. No state machine runs them here.
namespace HutongGames.PlayMaker
{
	public abstract class FsmStateAction
	{
		public Fsm Fsm;

		public virtual void Reset()
		{
		}

		public virtual void OnEnter()
		{
		}

		public virtual void OnUpdate()
		{
		}

		public virtual void OnExit()
		{
		}

		public void Finish()
		{
		}
	}
}
