// Stand-in for PlayMaker's FsmStateAction: the base of a state's actions. The state machine calls
// Reset, OnEnter, OnUpdate each frame until Finish, and OnExit.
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
