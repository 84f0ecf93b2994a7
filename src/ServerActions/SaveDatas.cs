using System;
using System.Collections.Generic;

namespace ServerActions
{
	/// <summary>
	/// The progress kept on the server beside the profile ("static" data): completed mission
	/// levels, experience, skills and skill points, and the game version that saved them.
	/// </summary>
	[Serializable]
	public class SaveDatas
	{
		/// <summary>
		/// Prefs keys "MEMissions.Mission.&lt;map&gt;.&lt;mission&gt;.&lt;level&gt;.Completed" of the completed levels.
		/// </summary>
		public List<string> completedLevels = new List<string>();

		public int experience;

		public MESkillsInfo.SkillItem[] skillItems;

		public int SkillPoints;

		public int version;

		public static SaveDatas Create()
		{
			SaveDatas saveDatas = new SaveDatas();
			MEMapInfo.ComplexityLevel[] levels = new MEMapInfo.ComplexityLevel[]
			{
				MEMapInfo.ComplexityLevel.Easy,
				MEMapInfo.ComplexityLevel.Normal,
				MEMapInfo.ComplexityLevel.Hard
			};
			foreach (MEMapInfo map in MEMissions.GetMapsInfo().GetMaps(MEMapsUITypeChoose.Category.None))
			{
				foreach (MEMapInfo.Mission mission in map.GetMissionsList())
				{
					foreach (MEMapInfo.ComplexityLevel level in levels)
					{
						string key = "MEMissions.Mission." + map.mapId.ToString().ToLower() + "." + mission.id.ToString() + "." + level.ToString().ToLower() + ".Completed";
						if (CheatToolkit.GetInt(key, 0) == 1)
						{
							saveDatas.completedLevels.Add(key);
						}
					}
				}
			}
			saveDatas.experience = DataOwnerSample.DataModel.gamedatas._experience;
			saveDatas.skillItems = MESkills.GetItems();
			saveDatas.SkillPoints = DataOwnerSample.DataModel.Account.SkillPoints;
			saveDatas.version = CurrentBundle.versionInt;
			return saveDatas;
		}
	}
}
