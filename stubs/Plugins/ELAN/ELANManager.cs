// Stand-in for ELAN's Android local notifications: nothing is scheduled.
public static class ELANManager
{
	public static void SendNotification(string title, string message, long delaySeconds, bool sound, bool vibrate)
	{
	}

	public static void CancelAllNotifications()
	{
	}
}
