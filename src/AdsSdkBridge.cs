using System.Collections.Generic;
using UnityEngine;
using System;

//
// Base sdk bridge which responsible for platform specific code
//
public class AdsSdkBridge
{

	//
	// Fullscreen banner load success
	//
	public Action Fullscreen_OnBannerLoaded;

	//
	// Fullscreen banner failed to load
	//
	public Action Fullscreen_OnBannerLoadError;

	//
	// Fullscreen banner load success but no banners is loaded by network
	//
	public Action Fullscreen_OnBannerNoAd;

	//
	// Fullscreen banner clicked
	//
	public Action Fullscreen_OnBannerClick;

	//
	// Fullscreen banner closed
	//
	public Action Fullscreen_OnBannerClose;

	//
	// Top banner load success
	//
	public Action Top_OnBannerLoaded;

	//
	// Top banner load fail
	//
	public Action Top_OnBannerLoadError;

	//
	// Top banner load success but no banners is loaded by network
	//
	public Action Top_OnBannerNoAd;

	//
	// Top banner clicked
	//
	public Action Top_OnBannerClick;


	//
	// Bottom banner load success
	//
	public Action Bottom_OnBannerLoaded;

	//
	// Bottom banner load fail
	//
	public Action Bottom_OnBannerLoadError;

	//
	// Bottom banner load success but no banners is loaded by network
	//
	public Action Bottom_OnBannerNoAd;

	//
	// Bottom banner clicked
	//
	public Action Bottom_OnBannerClick;

	//
	// Default placeholders
	//
	public string defaultFullscreenPlaceId;
	public string defaultTopPlaceId;
	public string defaultBottomPlaceId;

	public string defaultServer;
	public bool defaultDebug;

	public GameObject gameObject;

	protected List<Action> actionsForMainThread = new List<Action>();

	/// <summary>
	/// Base versions do nothing, so the editor and other platforms without a native bridge never
	/// load or show ads.
	/// </summary>
	public virtual void Init(string server, bool debug)
	{

	}

	/// <summary>
	/// Parameterless overloads forward the defaults that AdsSdk copies in when it creates the
	/// bridge.
	/// </summary>
	public void Init()
	{
		this.Init(this.defaultServer, this.defaultDebug);
	}

	public virtual void LoadFullscreen(string placeId)
	{

	}

	public void LoadFullscreen()
	{
		this.LoadFullscreen(this.defaultFullscreenPlaceId);
	}

	public virtual void ShowFullscreen()
	{

	}

	/// <summary>
	/// The base always reports false, so callers that check readiness never show a fullscreen ad
	/// here.
	/// </summary>
	public virtual bool FullscreenIsReady()
	{
		return false;
	}

	public virtual void ShowTopBanner(string placeId, float widthFactor, bool update)
	{

	}

	public void ShowTopBanner(float widthFactor, bool update)
	{
		this.ShowTopBanner(this.defaultTopPlaceId, widthFactor, update);
	}

	public virtual void ShowTopBannerWithSize(string placeId, AdsBannerSize bannerSize, bool update)
	{

	}

	public void ShowTopBannerWithSize(AdsBannerSize bannerSize, bool update)
	{
		this.ShowTopBannerWithSize(this.defaultTopPlaceId, bannerSize, update);
	}

	public virtual void HideTopBanner()
	{

	}

	public virtual void ShowBottomBanner(string placeId, float widthFactor, bool update)
	{

	}

	public void ShowBottomBanner(float widthFactor, bool update)
	{
		this.ShowBottomBanner(this.defaultBottomPlaceId, widthFactor, update);
	}

	public virtual void ShowBottomBannerWithSize(string placeId, AdsBannerSize bannerSize, bool update)
	{

	}

	public void ShowBottomBannerWithSize(AdsBannerSize bannerSize, bool update)
	{
		this.ShowBottomBannerWithSize(this.defaultBottomPlaceId, bannerSize, update);
	}

	public virtual void HideBottomBanner()
	{

	}

	public virtual void OnApplicationFocus(bool focus)
	{

	}

	public virtual void OnApplicationPause(bool pause)
	{

	}

	public virtual void OnApplicationQuit()
	{

	}

	public virtual void OnDestroy()
	{

	}

	/// <summary>
	/// This may be called from any thread. The action waits under the lock until the next Update,
	/// and a null action is queued but skipped.
	/// </summary>
	protected void RunOnMainThread(Action action)
	{
		lock (this.actionsForMainThread)
		{
			this.actionsForMainThread.Add(action);
		}
	}
	
	public void Update()
	{
		List<Action> actionsToExecute = null;
		lock (this.actionsForMainThread)
		{
			// The queue is copied and cleared inside the lock, and the actions run outside it. A
			// callback that queues another action therefore adds it for the next Update rather
			// than blocking on the lock.
			actionsToExecute = new List<Action>(this.actionsForMainThread);
			this.actionsForMainThread.Clear();
		}
		if (actionsToExecute != null)
			foreach(Action action in actionsToExecute)
		{
			if (action != null)
				action();
		}
	}

	public virtual void OnMessage(string message)
	{

	}
}
