using System;
using System.IO;
using System.Reflection;
using System.Runtime.CompilerServices;
using Xunit;

// The engine stand-in keeps one world (objects, time, prefs) per process: tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

static class TestSetup
{
	// Each test run keeps its PlayerPrefs file in a folder of its own.
	[ModuleInitializer]
	internal static void Init()
	{
		Environment.SetEnvironmentVariable("UNITY_PERSISTENT_DATA_PATH",
			Path.Combine(Path.GetTempPath(), "game-tests", Environment.ProcessId.ToString()));
	}

	// A new player starts on a device of its own: the server stand-in that .ci/run starts keeps every
	// device's save and would offer an earlier test's save back. ServerActions is static: a save and
	// boards it loaded for an earlier device are dropped, and so are its queued requests, as in a new
	// process.
	public static string NewDevice()
	{
		string device = Guid.NewGuid().ToString("N");
		Environment.SetEnvironmentVariable("UNITY_DEVICE_ID", device);
		ServerActions.ServerActions.dataAvailableReset();
		ServerActions.ServerActions.cachedLeaderboards.Clear();
		DropQueuedRequests();
		return device;
	}

	public static void DropQueuedRequests()
	{
		typeof(ServerActions.ServerActions).GetField("queryStack", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, null);
	}
}
