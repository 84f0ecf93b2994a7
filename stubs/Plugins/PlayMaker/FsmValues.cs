// Stand-in for PlayMaker's variable holders (FsmFloat, FsmBool, FsmGameObject, FsmOwnerDefault)
// and FsmVariables, the named variables of a state machine.
using System.Collections.Generic;
using UnityEngine;

namespace HutongGames.PlayMaker
{
	public class FsmFloat
	{
		public float Value;

		public static implicit operator FsmFloat(float value)
		{
			return new FsmFloat { Value = value };
		}
	}

	public class FsmBool
	{
		public bool Value;
	}

	public class FsmGameObject
	{
		public GameObject Value;
	}

	public class FsmOwnerDefault
	{
		// Null means the state machine's owner.
		public FsmGameObject GameObject;
	}

	public class FsmVariables
	{
		readonly Dictionary<string, FsmGameObject> gameObjects = new Dictionary<string, FsmGameObject>();

		public FsmGameObject GetFsmGameObject(string name)
		{
			FsmGameObject variable;
			if (!gameObjects.TryGetValue(name, out variable))
				gameObjects[name] = variable = new FsmGameObject();
			return variable;
		}
	}
}
