// Stand-in for the Unity engine: QualitySettings, which keeps the level and settings it is given.
using System;

namespace UnityEngine
{
	public sealed class QualitySettings
	{
		private static readonly string[] s_Names = new string[] { "Fastest", "Fast", "Simple", "Good", "Beautiful", "Fantastic" };
		private static int s_Level = 3;

		public static int vSyncCount = 1;
		public static int antiAliasing;
		public static int pixelLightCount = 2;
		public static float shadowDistance = 40f;
		public static int masterTextureLimit;
		public static AnisotropicFiltering anisotropicFiltering = AnisotropicFiltering.Enable;
		public static float lodBias = 1f;
		public static int maximumLODLevel;
		public static bool softVegetation;
		public static int maxQueuedFrames = -1;

		public static string[] names { get { return (string[])s_Names.Clone(); } }

		public static int GetQualityLevel()
		{
			return s_Level;
		}

		public static void SetQualityLevel(int index)
		{
			SetQualityLevel(index, true);
		}

		public static void SetQualityLevel(int index, bool applyExpensiveChanges)
		{
			s_Level = Mathf.Clamp(index, 0, s_Names.Length - 1);
		}

		public static void IncreaseLevel()
		{
			SetQualityLevel(s_Level + 1);
		}

		public static void DecreaseLevel()
		{
			SetQualityLevel(s_Level - 1);
		}
	}
}
