// Stand-in for Flurry's Android analytics: events are logged nowhere.
using System.Collections.Generic;

namespace com.flurry.android
{
	public static class Flurry
	{
		public static void LogEvent(string eventId, Dictionary<string, string> parameters, bool timed)
		{
		}
	}
}
