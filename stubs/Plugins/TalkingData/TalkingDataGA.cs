// Stand-in for TalkingData Game Analytics: sessions, events and accounts are reported nowhere.
using System.Collections.Generic;
using UnityEngine;

public static class TalkingDataGA
{
	public static void OnStart(string appId, string channelId)
	{
	}

	public static void OnEnd()
	{
	}

	public static void OnEvent(string actionId, Dictionary<string, object> parameters)
	{
	}

	public static string GetDeviceId()
	{
		return SystemInfo.deviceUniqueIdentifier;
	}
}

public class TDGAAccount
{
	public static TDGAAccount SetAccount(string accountId)
	{
		return new TDGAAccount();
	}
}
