// Stand-in for Applifier Impact: there are never campaigns to show, showImpact shows nothing, and
// the video-completed callback is never called, so nothing is rewarded.
using System;

public static class ApplifierImpactMobile
{
	public static bool canShowCampaigns()
	{
		return false;
	}

	public static bool canShowImpact()
	{
		return false;
	}

	public static bool showImpact()
	{
		return false;
	}

	public static void setRewardItemKey(string rewardItemKey)
	{
	}

	public static void setVideoCompletedDelegate(Action<string, bool> onVideoCompleted)
	{
	}
}
