using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// HUD of the in-race scoring events: the time of each running action turned into points, its
/// failure on a crash, and the combo. The race itself is credited by the callers' own Register
/// calls; the points here go to the campaign tasks.
/// </summary>
public class MERegisterEventUI : MonoBehaviour
{
	/// <summary>
	/// The seconds and points of the running action of each kind.
	/// </summary>
	private class Running
	{
		public float seconds;
		public int points;
	}

	private static Dictionary<MEMapInfo.Mission.Complexity.Task.Id, Running> running = new Dictionary<MEMapInfo.Mission.Complexity.Task.Id, Running>();

	/// <summary>
	/// The highest combo level counted in the running combo.
	/// </summary>
	private static int comboLevel;

	/// <summary>
	/// The seconds so far of a running action; fewer seconds than last time start a new one. The
	/// points it gained since the last call are added to its campaign task, and the break between
	/// two actions ends that task's run.
	/// </summary>
	public static void UpdateTime(MEMapInfo.Mission.Complexity.Task.Id id, float seconds)
	{
		MEMapInfo.Mission.Complexity.Task.Id task = GetTask(id);
		Running action;
		if (!running.TryGetValue(id, out action))
		{
			action = new Running();
			running[id] = action;
		}
		else if (seconds < action.seconds)
		{
			MEMissions.EndRegister(task);
			action.points = 0;
		}
		action.seconds = seconds;

		int points = MERegisterConfig.GetValue(id, seconds);
		if (points > action.points)
		{
			MEMissions.StartRegister(task, points - action.points);
			action.points = points;
		}
	}

	/// <summary>
	/// A crash ends the running action of this kind: its task's run is broken.
	/// </summary>
	public static void SendFailure(MEMapInfo.Mission.Complexity.Task.Id id)
	{
		running.Remove(id);
		MEMissions.EndRegister(GetTask(id));
	}

	/// <summary>
	/// Each knock of a combo: reaching level 2, 3 and 4 counts once each, per combo, for the task of
	/// that combo.
	/// </summary>
	public static void UpdateCombo(float duration, int level)
	{
		int step = Mathf.Min(level, 4);
		if (step < 2 || step <= comboLevel)
			return;
		comboLevel = step;
		if (step == 2)
			MEMissions.StartRegister(MEMapInfo.Mission.Complexity.Task.Id.ComboX2, 1);
		else if (step == 3)
			MEMissions.StartRegister(MEMapInfo.Mission.Complexity.Task.Id.ComboX3, 1);
		else
			MEMissions.StartRegister(MEMapInfo.Mission.Complexity.Task.Id.ComboX4, 1);
	}

	/// <summary>
	/// The combo timer ran out; the next combo counts its levels again.
	/// </summary>
	public static void ResetCombo()
	{
		comboLevel = 0;
	}

	/// <summary>
	/// The points of the reverse time go to the reverse points task; the other ids are tasks
	/// themselves.
	/// </summary>
	private static MEMapInfo.Mission.Complexity.Task.Id GetTask(MEMapInfo.Mission.Complexity.Task.Id id)
	{
		if (id == MEMapInfo.Mission.Complexity.Task.Id.ReverseTime)
			return MEMapInfo.Mission.Complexity.Task.Id.PointsReverse;
		return id;
	}
}
