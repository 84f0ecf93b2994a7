// Stand-in for ELAN's Android local notifications: nothing is shown; the delays (in seconds) of the
// pending ones are kept in pending until cancelled.
using System.Collections.Generic;

public static class ELANManager
{
	public static readonly List<long> pending = new List<long>();

	public static void SendNotification(string title, string message, long delaySeconds, bool sound, bool vibrate)
	{
		pending.Add(delaySeconds);
	}

	public static void CancelAllNotifications()
	{
		pending.Clear();
	}
}
