// Stand-in for HOTween's HOTween: To starts a tween that moves the named fields or properties of
// a target to new values over frames. The tweens are run by a hidden object's Update.
using System.Collections.Generic;
using UnityEngine;

namespace Holoville.HOTween
{
	public class HOTween : MonoBehaviour
	{
		static HOTween runner;
		readonly List<Tweener> tweens = new List<Tweener>();

		public static Tweener To(object target, float duration, TweenParms parms)
		{
			if (runner == null)
			{
				GameObject go = new GameObject("HOTween");
				DontDestroyOnLoad(go);
				runner = go.AddComponent<HOTween>();
			}
			Tweener tween = new Tweener(target, duration, parms);
			runner.tweens.Add(tween);
			return tween;
		}

		void Update()
		{
			foreach (Tweener tween in tweens.ToArray())
			{
				if (!tween.Update(Time.deltaTime))
					tweens.Remove(tween);
			}
		}
	}
}
