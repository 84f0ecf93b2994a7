/*
 * Grants the doubled cash reward once a rewarded video finishes. OnEnable subscribes to SponsorPay
 * Brand Engage, Applifier Impact and Vungle callbacks, then asks SponsorPay for offers. The offer
 * reply shows the object when SponsorPay has a video. When it has none, the object stays visible
 * only if Applifier or Vungle can play one. Each completion path ends in
 * ApplifierImpactVideoCompleted with the "impactCash" key, which updates the result display, logs
 * statistics by mission type, credits cashValue and hides the object. OnDisable removes the
 * SponsorPay and Vungle handlers. The Applifier delegate is replaced by the next setter, not
 * removed.
 */
using System.Collections.Generic;
using SponsorPay;
using UnityEngine;

public class ApplifierImpactCash : MonoBehaviour
{
	public RaceResultItem resultItem;

	public int cashValue;

	private MEStatistic.VideoType type;

	private SponsorPayPlugin sponsorPayPlugin;

	private bool sponsorPayHasVideo;

	public void ApplifierImpactVideoCompleted(string rewardItemKey, bool skipped)
	{
		if (rewardItemKey != "impactCash")
		{
			return;
		}
		if (skipped)
		{
		}
		else
		{
			// The implicit bool conversion of a Unity object is also false once the object has
			// been destroyed.
			if (resultItem != null && resultItem)
			{
				// The display shows twice cashValue, while AddCash below adds cashValue once. With
				// cashValue 150 the item shows 300 and the account gains 150.
				resultItem.SetValue(cashValue * 2);
			}
			if (MEMissions.type == MEMissions.Type.FreeRide)
			{
				MEStatistic.FreeRide.VideoDoubleCash(type);
			}
			if (MEMissions.type == MEMissions.Type.Campaign)
			{
				MEStatistic.Missions.VideoDoubleCash(type);
			}
			DataOwnerSample.DataModel.Account.AddCash(cashValue);
			// After zeroing, a second completion callback for the same video adds nothing more to
			// the account.
			cashValue = 0;
			base.gameObject.SetActive(false);
		}
	}

	protected void OnEnable()
	{
		sponsorPayPlugin = SponsorPayPluginMonoBehaviour.PluginInstance;
		sponsorPayPlugin.OnBrandEngageRequestResponseReceived += OnSPBrandEngageResponseReceived;
		sponsorPayPlugin.OnBrandEngageRequestErrorReceived += OnSPBrandEngageErrorReceived;
		sponsorPayPlugin.OnBrandEngageResultReceived += OnMBEResultReceived;
		sponsorPayHasVideo = false;
		// The reply arrives through the handlers subscribed above, so they must be attached before
		// this request.
		sponsorPayPlugin.RequestBrandEngageOffers("impactCash", true);
		ApplifierImpactMobile.setVideoCompletedDelegate(ApplifierImpactVideoCompleted);
		VungleAndroidManager.onVungleAdEndEvent += onVungleAdEndEvent;
	}

	private void OnDisable()
	{
		VungleAndroidManager.onVungleAdEndEvent -= onVungleAdEndEvent;
		sponsorPayPlugin.OnBrandEngageRequestResponseReceived -= OnSPBrandEngageResponseReceived;
		sponsorPayPlugin.OnBrandEngageRequestErrorReceived -= OnSPBrandEngageErrorReceived;
		sponsorPayPlugin.OnBrandEngageResultReceived -= OnMBEResultReceived;
	}

	public void OnMBEResultReceived(string message)
	{
		// Only the "CLOSE_FINISHED" result credits the reward. Any other message is ignored.
		if (message == "CLOSE_FINISHED")
		{
			ApplifierImpactVideoCompleted("impactCash", false);
		}
	}

	public void OnSPBrandEngageErrorReceived(string err)
	{
		// An error is treated as "no offers", so the Applifier/Vungle fallback check still runs.
		OnSPBrandEngageResponseReceived(false);
	}

	public void OnSPBrandEngageResponseReceived(bool offersAvailable)
	{
		if (offersAvailable)
		{
			sponsorPayHasVideo = true;
			base.gameObject.SetActive(true);
		}
		else
		{
			sponsorPayHasVideo = false;
			if (!CanShowVideo())
			{
				base.gameObject.SetActive(false);
			}
		}
	}

	public void OnSPInterstitialErrorReceived(string message)
	{
		base.gameObject.SetActive(false);
	}

	private void onVungleAdEndEvent()
	{
		ApplifierImpactVideoCompleted("impactCash", false);
	}

	/// <summary>
	/// Overload resolution against the event's delegate type decides which of the two handlers is
	/// subscribed. Both grant the same reward.
	/// </summary>
	private void onVungleAdEndEvent(Dictionary<string, object> obj)
	{
		ApplifierImpactVideoCompleted("impactCash", false);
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
	}
}
