// Stand-in for HOTween's TweenParms: the chained settings of a tween (the properties to move and
// their end values, the ease and the completion callback).
using System;
using System.Collections.Generic;

namespace Holoville.HOTween
{
	public class TweenParms
	{
		internal readonly List<KeyValuePair<string, object>> props = new List<KeyValuePair<string, object>>();
		internal readonly List<bool> relative = new List<bool>();
		internal EaseType easeType = EaseType.EaseOutCubic;
		internal Action onComplete;

		public TweenParms Prop(string propName, object endValue)
		{
			return Prop(propName, endValue, false);
		}

		public TweenParms Prop(string propName, object endValue, bool isRelative)
		{
			props.Add(new KeyValuePair<string, object>(propName, endValue));
			relative.Add(isRelative);
			return this;
		}

		public TweenParms Ease(EaseType easeType)
		{
			this.easeType = easeType;
			return this;
		}

		public TweenParms OnComplete(Action function)
		{
			onComplete = function;
			return this;
		}
	}

	public enum EaseType
	{
		EaseInCubic,
		EaseOutCubic,
		EaseInOutCubic,
		EaseOutExpo,
	}
}
