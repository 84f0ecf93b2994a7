using System;
using UnityEngine;

/// <summary>
/// HUD of the in-race scoring events: the time of each running action turned into points, its
/// failure on a crash, and the combo.
/// </summary>
public class MERegisterEventUI : MonoBehaviour
{
	public static void UpdateTime(MEMapInfo.Mission.Complexity.Task.Id id, float seconds)
	{
		throw new NotImplementedException();
	}

	public static void SendFailure(MEMapInfo.Mission.Complexity.Task.Id id)
	{
		throw new NotImplementedException();
	}

	public static void UpdateCombo(float duration, int level)
	{
		throw new NotImplementedException();
	}

	public static void ResetCombo()
	{
		throw new NotImplementedException();
	}
}
