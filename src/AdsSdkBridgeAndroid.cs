/*
 * Forwards the shared banner API to a Java ads object reached through Unity's Android bridge.
 * Construction builds that object around the current activity and registers one listener per
 * banner event. When Java fires a listener, the matching Action field is queued through
 * RunOnMainThread, so the handler runs later inside the base Update, which AdsSdk calls each frame
 * once the bridge exists. DestroyApi, reached from OnDestroy or Dispose, replaces those listeners
 * with no-op ones and releases the Java object. Every overriding method dereferences api, so calls
 * belong between construction and DestroyApi.
 */
using UnityEngine;
using System;

//
// Android specific AdsSdk implementation
//
public class AdsSdkBridgeAndroid : AdsSdkBridge, IDisposable
{
    //
    // Android AdsUnity object
    //
    private AndroidJavaObject api;

    //
    // Constructor
    //
    public AdsSdkBridgeAndroid()
    {
        CreateApi();
    }

    //
    // IDisposable
    //
    public void Dispose()
    {
        this.DestroyApi();
    }

    //
    // AdsSdkBridge
    //
    public override void OnDestroy()
    {
        base.OnDestroy();
        this.DestroyApi();
    }

    //
    // Protected Android specific
    //
    protected void CreateApi()
    {
        // Returning early keeps a second call from building another Java object and registering
        // all listeners again.
        if (this.api != null)
            return;

        AndroidJavaObject activity = GetCurrentActivity();
        // The current activity becomes the Java constructor's argument, and the class name string
        // has to match the Java class exactly.
        this.api = new AndroidJavaObject("com.moneytapp.sdk.android.unity.AdsUnity", activity);

        // Each delegate reads its Action field when the Java callback fires, not when it is
        // registered, so handlers assigned after construction are still the ones queued. A null
        // field is queued too and skipped by Update.
        AssignEvent("setFullscreenBannerViewListener_onBannerLoaded", delegate () { this.RunOnMainThread(this.Fullscreen_OnBannerLoaded); });
        AssignEvent("setFullscreenBannerViewListener_onBannerLoadError", delegate () { this.RunOnMainThread(this.Fullscreen_OnBannerLoadError); });
        AssignEvent("setFullscreenBannerViewListener_onBannerNoAd", delegate () { this.RunOnMainThread(this.Fullscreen_OnBannerNoAd); });
        AssignEvent("setFullscreenBannerViewListener_onBannerClick", delegate () { this.RunOnMainThread(this.Fullscreen_OnBannerClick); });
        AssignEvent("setFullscreenBannerViewListener_onBannerClose", delegate () { this.RunOnMainThread(this.Fullscreen_OnBannerClose); });

        AssignEvent("setTopBannerViewListener_onBannerLoaded", delegate () { this.RunOnMainThread(this.Top_OnBannerLoaded); });
        AssignEvent("setTopBannerViewListener_onBannerLoadError", delegate () { this.RunOnMainThread(this.Top_OnBannerLoadError); });
        AssignEvent("setTopBannerViewListener_onBannerNoAd", delegate () { this.RunOnMainThread(this.Top_OnBannerNoAd); });
        AssignEvent("setTopBannerViewListener_onBannerClick", delegate () { this.RunOnMainThread(this.Top_OnBannerClick); });

        AssignEvent("setBottomBannerViewListener_onBannerLoaded", delegate () { this.RunOnMainThread(this.Bottom_OnBannerLoaded); });
        AssignEvent("setBottomBannerViewListener_onBannerLoadError", delegate () { this.RunOnMainThread(this.Bottom_OnBannerLoadError); });
        AssignEvent("setBottomBannerViewListener_onBannerNoAd", delegate () { this.RunOnMainThread(this.Bottom_OnBannerNoAd); });
        AssignEvent("setBottomBannerViewListener_onBannerClick", delegate () { this.RunOnMainThread(this.Bottom_OnBannerClick); });
    }

    protected void DestroyApi()
    {
        if (this.api != null)
        {
            // Passing null through AssignEvent still hands Java a runnable, one that does nothing,
            // so late callbacks from Java become no-ops instead of queueing work.
            AssignEvent("setFullscreenBannerViewListener_onBannerLoaded", null);
            AssignEvent("setFullscreenBannerViewListener_onBannerLoadError", null);
            AssignEvent("setFullscreenBannerViewListener_onBannerNoAd", null);
            AssignEvent("setFullscreenBannerViewListener_onBannerClick", null);
            AssignEvent("setFullscreenBannerViewListener_onBannerClose", null);

            AssignEvent("setTopBannerViewListener_onBannerLoaded", null);
            AssignEvent("setTopBannerViewListener_onBannerLoadError", null);
            AssignEvent("setTopBannerViewListener_onBannerNoAd", null);
            AssignEvent("setTopBannerViewListener_onBannerClick", null);

            AssignEvent("setBottomBannerViewListener_onBannerLoaded", null);
            AssignEvent("setBottomBannerViewListener_onBannerLoadError", null);
            AssignEvent("setBottomBannerViewListener_onBannerNoAd", null);
            AssignEvent("setBottomBannerViewListener_onBannerClick", null);

            this.api.Dispose();
            // Clearing the field makes a second DestroyApi call skip the whole block. This happens
            // when both OnDestroy and Dispose run.
            this.api = null;
        }
    }

    protected AndroidJavaObject GetCurrentActivity()
    {
        AndroidJavaClass unityPlayerClass = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
        // Unity's player class exposes the running activity as a static field, read here as a Java
        // object.
        AndroidJavaObject activity = unityPlayerClass.GetStatic<AndroidJavaObject>("currentActivity");
        return activity;
    }

    protected void AssignEvent(string setter, Action listener)
    {
        // Wraps the C# listener in a runnable the Java setter can accept. The null check runs on
        // each invocation, so a null listener yields a harmless runnable.
        AndroidJavaRunnable  action = delegate () {
            if (listener != null)
                listener();
        };
        this.api.Call(setter, action);
    }

    //
    // AdsSdkBridge
    //
    public override void Init(string server, bool debug)
    {
        this.api.Call("init", server, debug);
    }

    public override void LoadFullscreen(string placeId)
    {
        this.api.Call("loadFullscreenBanner", placeId);
    }

    public override void ShowFullscreen()
    {
        this.api.Call("showFullscreenBanner");
    }

    public override bool FullscreenIsReady()
    {
        return this.api.Call<bool>("fullscreenIsReady");
    }

    protected string BannerSizeAsString(AdsBannerSize bannerSize)
    {
        // Maps a size to its width as text, for example Size468x60 gives "468". Any value outside
        // the three cases returns null, which is then passed on to Java.
        switch (bannerSize)
        {
            case AdsBannerSize.Size320x50:
                return "320";
            case AdsBannerSize.Size468x60:
                return "468";
            case AdsBannerSize.Size728x90:
                return "728";
        }
        return null;
    }

    public override void ShowTopBanner(string placeId, float widthFactor, bool update)
    {
        this.api.Call("showTopBanner", placeId, widthFactor, update);
    }

    public override void ShowTopBannerWithSize(string placeId, AdsBannerSize bannerSize, bool update)
    {
        this.api.Call("showTopBannerWithSize", placeId, this.BannerSizeAsString(bannerSize), update);
    }

    public override void HideTopBanner()
    {
        this.api.Call("hideTopBanner");
    }

    public override void ShowBottomBanner(string placeId, float widthFactor, bool update)
    {
        this.api.Call("showBottomBanner", placeId, widthFactor, update);    
    }

    public override void ShowBottomBannerWithSize(string placeId, AdsBannerSize bannerSize, bool update)
    {
        this.api.Call("showBottomBannerWithSize", placeId, this.BannerSizeAsString(bannerSize), update);   
    }

    public override void HideBottomBanner()
    {
        this.api.Call("hideBottomBanner");
    }

    public override void OnApplicationFocus(bool focus)
    {
        Debug.Log("AdsSdkBridgeAndroid.OnApplicationFocus " + focus);
        // Relays the focus change that AdsSdk receives from Unity to the Java object.
        this.api.Call("onUnityApplicationFocus", focus);
    }

    public override void OnApplicationPause(bool pause)
    {
        Debug.Log("AdsSdkBridgeAndroid.OnApplicationPause " + pause);
        this.api.Call("onUnityApplicationPause", pause);
    }

    public override void OnApplicationQuit()
    {
        Debug.Log("AdsSdkBridgeAndroid.OnApplicationQuit");
        this.api.Call("onUnityApplicationQuit");
    }
}
