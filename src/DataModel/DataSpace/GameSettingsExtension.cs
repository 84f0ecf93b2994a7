/*
 * Extension methods that derive values from a GameSettings: a checksum, id-based lookups of car
 * classes and prices, and level conversions for pursuit points and experience, some of them scaled
 * by factors in RaceSettings.
 */
using System;
using System.IO;
using System.Linq;
using DataModel.DataSpace.Extensions;
using UnityEngine;

namespace DataModel.DataSpace
{
	public static class GameSettingsExtension
	{
		public static int GetCrc(this GameSettings gameSettings)
		{
			return BinaryExtension.GetCrc(new Action<BinaryWriter>(gameSettings.SaveBinary));
		}

		/// <summary>
		/// Returns the first class whose CarId matches; an unknown id throws rather than returning
		/// null.
		/// </summary>
		public static CarClass GetCarClass(this GameSettings settings, CarId carId)
		{
			for (int i = 0; i < settings.CarClasses.Length; i++)
			{
				if (settings.CarClasses[i].CarId == carId)
				{
					return settings.CarClasses[i];
				}
			}
			throw new Exception("car class not defined for carId:" + carId);
		}

		/// <summary>
		/// Truncating inverse of PursuitLevel2Points: with a factor of 100, 950 points give a root
		/// just above 3, so level 3.
		/// </summary>
		public static int PursuitPoints2Level(this GameSettings settings, int pursuitPoints)
		{
			return (int)Math.Sqrt(pursuitPoints / settings.RaceSettings.PursuitLevelFactor);
		}

		public static int PursuitLevel2Points(this GameSettings settings, int level)
		{
			return (int)(settings.RaceSettings.PursuitLevelFactor * level * level);
		}

		/// <summary>
		/// Sums the caps of all lower levels, so level 3 gives 45 + 95 = 140, and level 1 or lower
		/// gives 0.
		/// </summary>
		public static int GetLevelExperiencePrevSummMax(this GameSettings settings, int level)
		{
			int result = 0;
			for (int i = 1; i < level; i++)
			{
				result += settings.GetLevelExperienceMax(i);
			}
			return result;
		}

		/// <summary>
		/// The cap is 2.5·level·(level−1) + 45·level, so level 2 gives 5 + 90 = 95.
		/// </summary>
		public static int GetLevelExperienceMax(this GameSettings settings, int level)
		{
			return Mathf.RoundToInt(5 * level * (level - 1) * 0.5f) + 45 * level;
		}

		/// <summary>
		/// Cubic growth from zero at level 1: a factor of 10 and level 3 give 10·2³ = 80.
		/// </summary>
		public static int Level2Experience(this GameSettings settings, int level)
		{
			var levelDiff = level - 1;
			return (int)(settings.RaceSettings.LevelUpFactor * levelDiff * levelDiff * levelDiff);
		}

		/// <summary>
		/// Gives the default value when no entry matches and throws when several do; the DisksId,
		/// NeonId, VinylId and SkinId overloads match the same way.
		/// </summary>
		public static CarPrice GetPrice(this GameSettings settings, CarId id)
		{
			return settings.CarPrices.SingleOrDefault(price => price.CarId == id);
		}

		/// <summary>
		/// Colors are priced per category: an unmapped id returns false with a null price, and
		/// Single demands exactly one price for the mapped category.
		/// </summary>
		public static bool GetPrice(this GameSettings settings, ColorId id, out ColorPrice price)
		{
			ColorCategory category;
			price = null;
			if (!Color2Category._dictionary.TryGetValue(id, out category))
			{
				return false;
			}
			price = settings.ColorsPrices.Single(item => item.Category == category);
			return true;
		}

		public static DisksPrice GetPrice(this GameSettings settings, DisksId id)
		{
			return settings.DisksPrices.SingleOrDefault(price => price.DisksId == id);
		}

		public static NeonPrice GetPrice(this GameSettings settings, NeonId id)
		{
			return settings.NeonsPrices.SingleOrDefault(price => price.NeonId == id);
		}

		public static VinylPrice GetPrice(this GameSettings settings, VinylId id)
		{
			return settings.VinylsPrices.SingleOrDefault(price => price.VinylId == id);
		}

		public static SkinPrice GetPrice(this GameSettings settings, SkinId id)
		{
			return settings.SkinsPrices.SingleOrDefault(price => price.SkinId == id);
		}
	}
}
