/*
 * Holds the serialized map entries and answers lookups over them: by category flags, by the level
 * a map needs, or by map id for its picture. Each query walks the whole array in order and builds
 * a new array, so results keep the asset's ordering.
 */
using System.Collections.Generic;
using System.Linq;
using DataModel.DataSpace;
using UnityEngine;

public class MEMapsInfo : ScriptableObject
{
	[SerializeField]
	private MEMapInfo[] maps;
	
	public MEMapInfo[] GetMaps(MEMapsUITypeChoose.Category category = 0)
	{
		List<MEMapInfo> maps = new List<MEMapInfo>();
		foreach (var map in this.maps)
		{
			// A category of 0 returns every map; otherwise a map matches when it shares any flag
			// bit with the requested category.
			if (category == 0 || (map.category & category) != 0)
			{
				maps.Add(map);
			}
		}
		return maps.ToArray();
	}

	public MEMapInfo[] GetMapsForLevel(int level)
	{
		List<MEMapInfo> maps = new List<MEMapInfo>();
		foreach (var map in this.maps)
		{
			int neededLevel = map.GetNeededLevel(MEMapsUITypeChoose.Category.CampaignAndFreeRide);
			if (neededLevel == level)
			{
				maps.Add(map);
			}
		}
		return maps.ToArray();
	}
	
	public MEMapInfo[] GetMapsForLevel(MEMapsUITypeChoose.Category category, int level)
	{
		List<MEMapInfo> maps = new List<MEMapInfo>();
		foreach (var map in this.maps)
		{
			// Unlike GetMaps, this needs an exact category match rather than a shared flag bit.
			if (map.category == category)
			{
				int neededLevel = map.GetNeededLevel(MEMapsUITypeChoose.Category.CampaignAndFreeRide);
				if (neededLevel == level)
				{
					maps.Add(map);
				}
			}
		}
		return maps.ToArray();
	}

	public Texture2D GetMapPicture(MapId mapId)
	{
		foreach (var map in this.maps)
		{
			if (map.mapId == mapId)
			{
				return map.GetPicture();
			}
		}
		return null;
	}
}
