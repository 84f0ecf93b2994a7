/*
 * Reads the Android package name, versionName and versionCode through JNI calls on Unity's current
 * activity. Each property fetches the activity anew. The version values go through the
 * PackageManager's getPackageInfo with flags 0. These calls need the Android Java runtime.
 */
using UnityEngine;

public class BundleUtilities
{
	public static string BundleIdentifier
	{
		get
		{
			AndroidJavaObject currentActivity = CurrentActivity;
			return currentActivity.Call<string>("getPackageName");
		}
	}

	public static string BundleVersion
	{
		get
		{
			AndroidJavaObject currentActivity = CurrentActivity;
			string packageName = currentActivity.Call<string>("getPackageName");
			AndroidJavaObject packageInfo = GetPackageInfo(packageName, currentActivity);
			return packageInfo.Get<string>("versionName");
		}
	}

	public static int BundleVersionCode
	{
		get
		{
			AndroidJavaObject currentActivity = CurrentActivity;
			string packageName = currentActivity.Call<string>("getPackageName");
			AndroidJavaObject packageInfo = GetPackageInfo(packageName, currentActivity);
			return packageInfo.Get<int>("versionCode");
		}
	}

	private static AndroidJavaObject CurrentActivity
	{
		get
		{
			AndroidJavaClass androidJavaClass = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
			return androidJavaClass.GetStatic<AndroidJavaObject>("currentActivity");
		}
	}

	/// <summary>
	/// When no activity is given, the current one is fetched. options is passed through as the
	/// getPackageInfo flags integer.
	/// </summary>
	private static AndroidJavaObject GetPackageInfo(string packageName, AndroidJavaObject mCurrentActivity = null, int options = 0)
	{
		if (mCurrentActivity == null)
		{
			mCurrentActivity = CurrentActivity;
		}
		AndroidJavaObject androidJavaObject = mCurrentActivity.Call<AndroidJavaObject>("getPackageManager");
		return androidJavaObject.Call<AndroidJavaObject>("getPackageInfo", new object[2]
		{
			packageName,
			options
		});
	}
}
