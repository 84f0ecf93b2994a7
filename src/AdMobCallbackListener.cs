/*
 * Subscribes two handlers to the ad SDK's banner events at Start: one logs an error when a banner
 * fails to load and the other logs when one loads.
 */
using UnityEngine;

public class AdMobCallbackListener : MonoBehaviour
{
    void Start()
    {
        AdsSdk.instance.sdk.Fullscreen_OnBannerLoadError += () => { UnityEngine.Debug.LogError("Banner load error!"); };
        AdsSdk.instance.sdk.Fullscreen_OnBannerLoaded += () => { UnityEngine.Debug.Log("Banner loaded!"); };
    }

    // Update is called once per frame
    void Update()
    {
    }
}
