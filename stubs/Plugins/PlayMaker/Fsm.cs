// Stand-in for PlayMaker's Fsm: the state machine an action runs in, with its owner object.
using UnityEngine;

namespace HutongGames.PlayMaker
{
	public class Fsm
	{
		public GameObject GameObject;

		/// <summary>
		/// The object an FsmOwnerDefault names: its own GameObject when set, else the owner.
		/// </summary>
		public GameObject GetOwnerDefaultTarget(FsmOwnerDefault ownerDefault)
		{
			if (ownerDefault == null)
				return null;
			if (ownerDefault.GameObject != null)
				return ownerDefault.GameObject.Value;
			return GameObject;
		}
	}
}
