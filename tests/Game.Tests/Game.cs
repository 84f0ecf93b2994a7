using System;
using System.Diagnostics;
using System.Linq;
using System.Reflection;
using System.Threading;
using DataModel;
using UnityEngine;
using Xunit;

// What the test classes share (`using static Game;`): the game's start and restart, frames run until
// a condition holds, and the objects a scene holds as its inspector wires them.
static class Game
{
	// The game's root as the first scene brings it up: the persistent data owner, with the model of
	// the player on this device (from the template when the prefs are empty). With until, frames run
	// until it holds (e.g. the server has logged the player in).
	public static IDataModel StartGame(Func<bool> until = null)
	{
		new GameObject("DataOwner").AddComponent<DataOwnerSample>().showAfterInit = new GameObject[0];
		if (until != null) RunUntil(until);
		return DataOwnerSample.DataModel;
	}

	// The boot scene's starter (frame rate, the prefs' crypto key) comes up before the owner.
	public static IDataModel BootGame()
	{
		new GameObject("fps60Starter").AddComponent<fps60Starter>();
		return StartGame();
	}

	// The game is closed and started again on the same device: the new owner reads the saved prefs
	// file, with no server save loaded yet.
	public static IDataModel Restart(Func<bool> until = null)
	{
		EngineHost.Quit();
		EngineHost.Reset();
		EngineHost.ReloadPrefs();
		ServerActions.ServerActions.dataAvailableReset();
		return StartGame(until);
	}

	// The owner's login is answered (by the server stand-in, or failed without one).
	public static bool LoginAnswered()
	{
		return ServerActions.ServerActions.isOnline() || (bool)typeof(DataOwnerSample)
			.GetField("notLoggedIn", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(DataOwnerSample.Instance);
	}

	// Runs frames for seconds of game time, fewer if until holds before.
	public static void Frames(float seconds, Func<bool> until = null, float step = 0.02f)
	{
		for (float t = 0f; t < seconds && (until == null || !until()); t += step)
			EngineHost.Frame(step);
	}

	// Runs frames while the server answers, for up to 10 seconds.
	public static void RunUntil(Func<bool> done)
	{
		Stopwatch watch = Stopwatch.StartNew();
		while (!done() && watch.Elapsed.TotalSeconds < 10)
		{
			EngineHost.Frame(0.02f);
			Thread.Sleep(5);
		}
		Assert.True(done());
	}

	public static T Add<T>(string name, Component parent = null) where T : Component
	{
		var go = new GameObject(name);
		if (parent != null) go.transform.parent = parent.transform;
		return go.AddComponent<T>();
	}

	public static GameObject Child(string name, Component parent)
	{
		var go = new GameObject(name);
		go.transform.parent = parent.transform;
		return go;
	}

	public static WUIDraggablePanel DragPanel(string name, Component parent = null)
	{
		var panel = Add<WUIDraggablePanel>(name, parent);
		panel.dragTransform = panel.transform;
		panel.panel = panel.gameObject.AddComponent<UIPanel>();
		panel.panel.clipRange = new Vector4(0f, 0f, 800f, 480f);
		panel.boundsSize = panel.gameObject.AddComponent<WUISize>();
		return panel;
	}

	// A gold pack's id as the settings name it (after the store's product ids), by its last part.
	public static string PackId(string pack)
	{
		return GameSettingsFactory.Assets.LoadGameSettings("Datas/").GoldPacks.Single(p => p.Id.EndsWith("." + pack)).Id;
	}
}
