// Stand-in for Vungle's Android plugin: no video is ever available, displayAdvert shows nothing,
// and VungleAndroidManager never raises its ad-end event, so nothing is rewarded.
using System;

public static class VungleAndroid
{
	public static bool isVideoAvailable()
	{
		return false;
	}

	public static void displayAdvert()
	{
	}

	public static void setAutoRotation(bool autoRotate)
	{
	}

	public static void setSoundEnabled(bool isEnabled)
	{
	}
}

public static class VungleAndroidManager
{
	public static event Action onVungleAdEndEvent;
}
