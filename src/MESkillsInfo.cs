/*
 * Defines the upgradable skills and stores each skill's progress as an integer percent under a key
 * built from the lowercased skill id. A SkillItem turns that percent into a fill fraction, an
 * upgrade cost, or an effect value interpolated between minValue and maxValue. MESkillsInfo keeps
 * the array of items and forwards each lookup to the first item with a matching id, falling back
 * to an empty string or zero.
 */
using UnityEngine;
using System;
using System.Runtime.Serialization;
using ServerInit;

public class MESkillsInfo : ScriptableObject
{
	public enum SkillId
	{
		Bump,
		BumpForce,
		ComboPoints,
		ComboTime,
		PoliceStarsSpeed,
		MirrorsPoints,
		OffRoadPoints,
		RailsPoints,
		NearmissPoints,
		SpringboardPoints,
		ReversePoints,
		NitroPoints,
		DistancePoints,
		NitroSensivility,
	}

	[Serializable]
	public class SkillItem : BaseInit<SkillItem>
	{
		[DataIndex(0, typeof(int))]
		public SkillId skillId;
		[DataIndex(1)]
		public int steps = 10;
		[DataIndex(2)]
		public float minValue = 1f;
		[DataIndex(3)]
		public float maxValue = 1f;

		/// <summary>
		/// GetValue reads storage once and then relies on cachedValue, which Upgrade also updates.
		/// </summary>
		private bool hasLoaded = false;
		private int cachedValue;

		public SkillItem(){}
		public SkillItem(SerializationInfo info, StreamingContext context) : base(info, context){}

		public string GetTitle()
		{
			return Localization.Localize("MESkills." + skillId.ToString().ToLower() + ".caption");
		}

		public string GetText()
		{
			return Localization.Localize("MESkills." + skillId.ToString().ToLower() + ".text");
		}

		/// <summary>
		/// Adds 100/steps and rounds up, e.g. steps 3 goes 0, 34, 68, 102, so progress can pass
		/// 100; the UI treats any fraction of at least 1 as maxed.
		/// </summary>
		public void Upgrade()
		{
			int value = CheatToolkit.GetInt("MESkills." + skillId.ToString().ToLower() + ".value", 0);
			float delta = 100f / steps;
			cachedValue = Mathf.CeilToInt(value + delta);
			CheatToolkit.SetInt("MESkills." + skillId.ToString().ToLower() + ".value", cachedValue);
			// Flags ServerActions that stored values changed.
			ServerActions.ServerActions.isStaticChanged = true;
		}

		/// <summary>
		/// Cost is ceil(fraction * steps * 0.5) + 1, e.g. steps 10 at 20% gives ceil(1.0) + 1 = 2,
		/// and any skill at 0% costs 1.
		/// </summary>
		public int GetCost()
		{
			float value = GetValue(true);
			return Mathf.CeilToInt(value * steps * 0.5f) + 1;
		}

		public float GetValue(bool percent)
		{
			int value = hasLoaded ? cachedValue : CheatToolkit.GetInt("MESkills." + skillId.ToString().ToLower() + ".value", 0);
			hasLoaded = true;
			cachedValue = value;

			float percentValue = value / 100f;

			if(percent)
			{
				return percentValue;
			}

			// Mathf.Lerp clamps its factor, so progress above 100% still yields maxValue.
			return Mathf.Lerp(minValue, maxValue, percentValue);
		}
	}

	public SkillItem[] skills;

	public string GetTitle(SkillId skillId)
	{
		foreach (SkillItem item in skills)
		{
			if (item.skillId == skillId)
			{
				return item.GetTitle();
			}
		}
		return string.Empty;
	}
	public string GetText(SkillId skillId)
	{
		foreach (SkillItem item in skills)
		{
			if (item.skillId == skillId)
			{
				return item.GetText();
			}
		}
		return string.Empty;
	}

	public int GetCost(SkillId skillId)
	{
		foreach (SkillItem item in skills)
		{
			if (item.skillId == skillId)
			{
				return item.GetCost();
			}
		}
		return 0;
	}

	public void Upgrade(SkillId skillId)
	{
		foreach (SkillItem item in skills)
		{
			if (item.skillId == skillId)
			{
				item.Upgrade();
				break;
			}
		}
	}

	public float GetValue(SkillId skillId, bool percent = false)
	{
		foreach (SkillItem item in skills)
		{
			if (item.skillId == skillId)
			{
				return item.GetValue(percent);
			}
		}
		return 0f;
	}
}
