using UnityEngine;

namespace ServerActions
{
	/// <summary>
	/// Frames the server blocks: each frame opens a block in Update, which the frame's saves join,
	/// and closes it in LateUpdate, which sends the finished blocks. It also hosts the coroutines of
	/// QueryStack.
	/// </summary>
	public class EndBlockScript : MonoBehaviour
	{
		public static EndBlockScript instance;

		private void Awake()
		{
			instance = this;
			Object.DontDestroyOnLoad(base.gameObject);
		}

		private void Update()
		{
			ServerActions.StartBlock();
		}

		private void LateUpdate()
		{
			ServerActions.EndBlock();
		}
	}
}
