/*
 * Offers a fuel refill for watching a rewarded video. OnEnable registers the Applifier and Vungle
 * completion handlers and hides the object when neither network has a video. OnClick tags the
 * request with the "fuel" key and prefers Vungle, falling back to Applifier. It records the
 * network used in type for the statistics call. A finished, unskipped video logs the refill, adds
 * advertising fuel and pops the top window.
 */
using System.Collections.Generic;
using UnityEngine;

public class ApplifierImpactFuel : MonoBehaviour
{
	private MEStatistic.VideoType type;

	public void ApplifierImpactVideoCompleted(string rewardItemKey, bool skipped)
	{
		Debug.Log((object)("ApplifierImpactFuel: " + rewardItemKey + " :: " + skipped));
		// Completions reported under any other reward key are ignored here.
		if (rewardItemKey != "fuel")
		{
			return;
		}
		if (skipped)
		{
		}
		else
		{
			MEStatistic.Fuel.RefillForVideo(type);
			DataOwnerSample.DataModel.AddAdvertisingFuel();
			WindowsStack.PopWindow(false);
		}
	}

	protected void OnEnable()
	{
		ApplifierImpactMobile.setVideoCompletedDelegate(ApplifierImpactVideoCompleted);
		VungleAndroidManager.onVungleAdEndEvent += onVungleAdEndEvent;
		if (!CanShowVideo())
		{
			base.gameObject.SetActive(false);
		}
	}

	private void OnDisable()
	{
		VungleAndroidManager.onVungleAdEndEvent -= onVungleAdEndEvent;
	}

	private void onVungleAdEndEvent()
	{
		ApplifierImpactVideoCompleted("fuel", false);
	}

	private void onVungleAdEndEvent(Dictionary<string, object> obj)
	{
		ApplifierImpactVideoCompleted("fuel", false);
	}

	private bool CanShowVideo()
	{
		return CanShowApplifier() || CanShowVungle();
	}

	private bool CanShowVungle()
	{
		return VungleAndroid.isVideoAvailable();
	}

	private bool CanShowApplifier()
	{
		return ApplifierImpactMobile.canShowImpact() && ApplifierImpactMobile.canShowCampaigns();
	}

	private void ShowVungleVideo()
	{
		VungleAndroid.setAutoRotation(true);
		VungleAndroid.setSoundEnabled(SoundManager.GetInstance().Settings.SFXOn);
		VungleAndroid.displayAdvert();
	}

	public void OnClick()
	{
		ApplifierImpactMobile.setRewardItemKey("fuel");
		// When neither network can show a video, the click does nothing.
		if (CanShowVungle())
		{
			type = MEStatistic.VideoType.Vungle;
			ShowVungleVideo();
		}
		else if (CanShowApplifier())
		{
			type = MEStatistic.VideoType.Applifier;
			ApplifierImpactMobile.showImpact();
		}
	}
}
