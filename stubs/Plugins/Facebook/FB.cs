// Stand-in for the Facebook SDK's FB: Init completes at once; nobody is ever logged in, so Login,
// API, AppRequest and Feed answer their callback with an error result.
using System.Collections.Generic;
using Facebook;
using UnityEngine;

/// <summary>
/// Each request answers its callback at once with null text and the NotLoggedIn error, skipping a
/// null callback; Logout does nothing.
/// </summary>
public static class FB
{
	const string NotLoggedIn = "Not logged in: Facebook is not available in this build";

	public static bool IsInitCalled { get; private set; }

	public static bool IsLoggedIn
	{
		get { return false; }
	}

	public static string UserId
	{
		get { return ""; }
	}

	public static void Init(InitDelegate onInitComplete, HideUnityDelegate onHideUnity)
	{
		IsInitCalled = true;
		if (onInitComplete != null)
			onInitComplete();
	}

	public static void Login(string scope, FacebookDelegate callback)
	{
		Fail(callback);
	}

	public static void Logout()
	{
	}

	public static void API(string query, HttpMethod method, FacebookDelegate callback, WWWForm formData = null)
	{
		Fail(callback);
	}

	public static void AppRequest(string message, string[] to, string filters, string[] excludeIds, int? maxRecipients, string data, string title, FacebookDelegate callback)
	{
		Fail(callback);
	}

	public static void Feed(string toId, string link, string linkName, string linkCaption, string linkDescription, string picture, string mediaSource, string actionName, string actionLink, string reference, Dictionary<string, string[]> properties, FacebookDelegate callback)
	{
		Fail(callback);
	}

	static void Fail(FacebookDelegate callback)
	{
		if (callback != null)
			callback(new FBResult(null, NotLoggedIn));
	}
}
