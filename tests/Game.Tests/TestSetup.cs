using System;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Reflection;
using System.Threading;
using System.Runtime.CompilerServices;
using Xunit;

// The engine stand-in keeps one world (objects, time, prefs) per process: tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

static class TestSetup
{
	// The server stand-in's files folder (Versions.json, Offers.xml, News.json).
	public static string ServerFiles;

	// Each test run keeps its PlayerPrefs file in a folder of its own, and runs the game server
	// stand-in (stubs/Server) on a free port with its data in that folder; GAME_SERVER_URL points the
	// game at it before Config is first read.
	[ModuleInitializer]
	internal static void Init()
	{
		string folder = Path.Combine(Path.GetTempPath(), "game-tests", Environment.ProcessId.ToString());
		Environment.SetEnvironmentVariable("UNITY_PERSISTENT_DATA_PATH", folder);
		ServerFiles = Path.Combine(folder, "server", "files");
		MethodInfo main = Assembly.Load("Server").GetType("Server").GetMethod("Main", BindingFlags.NonPublic | BindingFlags.Static);
		// The free port may be taken before the server binds it: the server then stops and another
		// port is tried.
		for (bool up = false; !up; )
		{
			var free = new TcpListener(IPAddress.Loopback, 0);
			free.Start();
			string port = ((IPEndPoint)free.LocalEndpoint).Port.ToString();
			free.Stop();
			bool stopped = false;
			new Thread(() =>
			{
				try { main.Invoke(null, new object[] { new[] { port, Path.Combine(folder, "server") } }); }
				catch (TargetInvocationException e) { Console.Error.WriteLine(e.InnerException); stopped = true; }
			}) { IsBackground = true }.Start();
			Environment.SetEnvironmentVariable("GAME_SERVER_URL", "http://127.0.0.1:" + port + "/");
			while (!up && !stopped)
			{
				try { new TcpClient("127.0.0.1", int.Parse(port)).Dispose(); up = true; } catch (SocketException) { Thread.Sleep(50); }
			}
		}
	}

	// A new player starts on a device of its own: the server stand-in keeps every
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

	// ServerActions' transport, as the game's requests go out through it.
	internal static readonly FieldInfo queryStack = typeof(ServerActions.ServerActions).GetField("queryStack", BindingFlags.NonPublic | BindingFlags.Static);

	public static void DropQueuedRequests()
	{
		queryStack.SetValue(null, null);
	}
}
