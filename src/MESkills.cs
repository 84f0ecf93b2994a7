/*
 * Gives static access to one MESkillsInfo asset through the most recently awoken instance, so
 * every static call needs that instance to have run Awake first.
 */
using UnityEngine;
using CodeStage.AntiCheat.ObscuredTypes;

public class MESkills : MonoBehaviourExt
{
	public MESkillsInfo skillsInfo;

	private static MESkills instance;
	public void Awake()
	{
		instance = this;
	}

	public static void SetItems(MESkillsInfo.SkillItem[] items)
	{
		instance.skillsInfo.skills = items;
	}

	public static MESkillsInfo.SkillItem[] GetItems()
	{
		return instance.skillsInfo.skills;
	}

	public static float GetValue(MESkillsInfo.SkillId skillId)
	{
		return instance.skillsInfo.GetValue(skillId);
	}

}
