/*
 * Static wrappers that send Flurry analytics events tagged with the player's account level under
 * the "level" key. Two named ad events are included, and one of them is also sent as a screen hit
 * to Analytics.gua.
 */
using System.Collections.Generic;
using com.flurry.android;
using UnityEngine;

public class FlurryManager : MonoBehaviour
{
	public static void FlurryLogEvent(string e)
	{
        var dictionary = new Dictionary<string, string> { { "level", DataOwnerSample.DataModel.Account.Level.ToString() } };
        Flurry.LogEvent(e, dictionary, false);    
	}

	public static void FlurryLogEvent(string e, Dictionary<string,string> data)
	{
        // A level already supplied by the caller is kept, and the caller's dictionary is modified
        // in place.
        if(!data.ContainsKey("level"))
        {
            data.Add("level", DataOwnerSample.DataModel.Account.Level.ToString());
        }

        Flurry.LogEvent(e, data, false);    
    }

    public static void FullScreenBanner()
    {
        FlurryLogEvent("ad_fullscreen_MoneyTapp");
        Analytics.gua.sendAppScreenHit("ad_fullscreen_MoneyTapp");
    }

    public static void FullScreenBannerInstalled()
    {
        FlurryLogEvent("ad_fullscreen_banner");
    }
}
