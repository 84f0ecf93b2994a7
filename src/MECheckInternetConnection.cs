using UnityEngine;

public static class MECheckInternetConnection
{
	/// <summary>
	/// False, after showing the no-connection popup, when the device has no network.
	/// </summary>
	public static bool Check()
	{
		if (Application.internetReachability == NetworkReachability.NotReachable)
		{
			DataOwnerSample.ShowNoConnectionPopup();
			return false;
		}
		return true;
	}
}
