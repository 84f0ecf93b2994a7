using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// HUD of the in-race scoring events: the time of each running action turned into points, its
/// failure on a crash, the combo, and the instant events (near miss, mirror, double bump,
/// springboard, knocked car). The race itself is credited by the callers' own Register calls; the
/// points here go to the campaign tasks.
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
		bool started = !running.TryGetValue(id, out action);
		if (started)
		{
			action = new Running();
			running[id] = action;
		}
		else if (seconds < action.seconds)
		{
			MEMissions.EndRegister(task);
			action.points = 0;
			started = true;
		}
		action.seconds = seconds;
		// Each jump starts a new run of the springboard time: one springboard passed.
		if (started && id == MEMapInfo.Mission.Complexity.Task.Id.PointsSpringboards)
			MEMissions.StartRegister(MEMapInfo.Mission.Complexity.Task.Id.Springboards, 1);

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
	/// Each knock of a combo: the knocked car's points, and reaching level 2, 3 and 4 counts once
	/// each, per combo, for the task of that combo.
	/// </summary>
	public static void UpdateCombo(float duration, int level)
	{
		MEMissions.StartRegister(MEMapInfo.Mission.Complexity.Task.Id.PointsKnockCar, MERegisterConfig.GetValue(MEMapInfo.Mission.Complexity.Task.Id.PointsKnockCar));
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
	/// Taken in Start, after PlayerCarManager has reset its handlers of the scene before.
	/// </summary>
	void Start()
	{
		PlayerCarManager.OnNearMiss += OnNearMiss;
		LBMobBehaviour.OnMirrorHit += OnMirrorHit;
		mobsCollisionDetection.OnDoubleBump += OnDoubleBump;
	}

	void OnDestroy()
	{
		PlayerCarManager.OnNearMiss -= OnNearMiss;
		LBMobBehaviour.OnMirrorHit -= OnMirrorHit;
		mobsCollisionDetection.OnDoubleBump -= OnDoubleBump;
	}

	void OnNearMiss(LBMobBehaviour mob)
	{
		Register(MEMapInfo.Mission.Complexity.Task.Id.Nearmiss, MEMapInfo.Mission.Complexity.Task.Id.PointsNearmiss);
	}

	void OnMirrorHit(LBMobBehaviour mob)
	{
		Register(MEMapInfo.Mission.Complexity.Task.Id.Mirrors, MEMapInfo.Mission.Complexity.Task.Id.PointsMirrors);
	}

	void OnDoubleBump()
	{
		Register(MEMapInfo.Mission.Complexity.Task.Id.DoubleBump, MEMapInfo.Mission.Complexity.Task.Id.PointsDoubleBump);
	}

	/// <summary>
	/// An instant event counts one for its task and its points for its points task.
	/// </summary>
	private static void Register(MEMapInfo.Mission.Complexity.Task.Id count, MEMapInfo.Mission.Complexity.Task.Id points)
	{
		MEMissions.StartRegister(count, 1);
		MEMissions.StartRegister(points, MERegisterConfig.GetValue(points));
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
