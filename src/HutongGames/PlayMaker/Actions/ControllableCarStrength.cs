/*
 * On entering its state, looks up SmoothFollow on the chosen object, saves its current strength
 * and overwrites it with a value scaled by MERegisterConfig.userNitroSensivility, then finishes at
 * once. On leaving the state, the saved strength is put back only when resetOnEnter is true.
 */
using UnityEngine;

namespace HutongGames.PlayMaker.Actions
{
	[ActionCategory(ActionCategory.Audio)]
	[Tooltip("Plays the Audio Clip set with Set Audio Clip or in the Audio Source inspector on a Game Object. Optionally plays a one shot Audio Clip.")]
	public class ControllableCarStrength : FsmStateAction
	{
		[CheckForComponent(typeof(SmoothFollow))]
		[Tooltip("The GameObject with an SmoothFollow component.")]
		[RequiredField]
		public FsmOwnerDefault gameObject;
		
		[Tooltip("Set the strength.")]
		public FsmFloat strength;
		[Tooltip("return to initial strength on exit state.")]
		public FsmBool resetOnEnter;

		private SmoothFollow smoothFollow;
		/// <summary>
		/// Strength read at the last entry, which OnExit writes back.
		/// </summary>
		private float oldValue;

		public override void Reset()
		{
			gameObject = null;
			strength = 3f;
			}

		public override void OnEnter()
		{
			var go = Fsm.GetOwnerDefaultTarget(gameObject);
			if (go != null)
			{
				smoothFollow = go.GetComponent<SmoothFollow>();
				if (smoothFollow != null)
				{
					oldValue = smoothFollow.strength;
					// With userNitroSensivility at 2, for example, the strength becomes 0.3 * 2 =
					// 0.6.
					smoothFollow.strength = 0.3f*MERegisterConfig.userNitroSensivility;
				}
			}
			Finish();
		}

		public override void OnUpdate(){
		}

		public override void OnExit()
		{
			if (resetOnEnter.Value && smoothFollow != null)
			{
				smoothFollow.strength = oldValue;
			}
		}
	}
}
