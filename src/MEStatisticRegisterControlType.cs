/*
 * Reports settings changes: it records the control type and quality on enable and, on disable,
 * sends a Settings event for each value that differs.
 */
using UnityEngine;

public class MEStatisticRegisterControlType : MonoBehaviour
{
	/// <summary>
	/// Holds -1 until the first OnEnable; the PlayerPrefs default that replaces it is 0.
	/// </summary>
	private int startControlType = -1;
	private int startQuality = -1;
	
	public void OnEnable()
	{
		startControlType = PlayerPrefs.GetInt("SettingsTypeControl", 0);
		startQuality = FPSQualityChecker.GetQuality();
	}
	
	public void OnDisable()
	{
		int controlType = PlayerPrefs.GetInt("SettingsTypeControl", 0);
		int quality = FPSQualityChecker.GetQuality();
		
		if (startControlType != controlType)
			MEStatistic.Settings.ChangeControlType(startControlType, controlType);

		if (startQuality != quality)
			MEStatistic.Settings.ChangeQuality(startQuality, quality);
	}
	
}
