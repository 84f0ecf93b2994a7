using UnityEngine;

/// <summary>
/// Basic AdsSdk API usage example. Attach it to the game object to use it. 
/// It is also singleton and you can access its sdk property to get access to the SDK API. Check out documentation for more info.
/// </summary>
public class AdsSdk : MonoBehaviour
{
    public string server;
    public bool debug;

    public string AndroidFullscreenPlaceId;
    public string AndroidTopPlaceId;
    public string AndroidBottomPlaceId;

    public string IOsFullscreenPlaceId;
    public string IOsTopPlaceId;
    public string IOsBottomPlaceId;

    private AdsSdkBridge sdkBridge;

    public AdsSdkBridge sdk
    {
        get
        {
            if (sdkBridge == null)
            {
                sdkBridge = this.CreateSdkBridge();
            }
            return sdkBridge;
        }
    }

    //
    // Singleton instance
    //
    public static AdsSdk instance
    {
        get;
        private set;
    }

    //
    // Unity events
    //

    private void Awake()
    {
        instance = this;
    }

    AdsSdkBridge CreateSdkBridge()
    {
        AdsSdkBridge newSdkBridge = null;
#if UNITY_EDITOR
        // nop
#elif UNITY_IPHONE
        newSdkBridge = new AdsSdkBridgeIOs();
		newSdkBridge.defaultTopPlaceId = IOsTopPlaceId;
		newSdkBridge.defaultBottomPlaceId = IOsBottomPlaceId;
		newSdkBridge.defaultFullscreenPlaceId = IOsFullscreenPlaceId;
#elif UNITY_ANDROID
        newSdkBridge = new AdsSdkBridgeAndroid();
        newSdkBridge.defaultFullscreenPlaceId = AndroidFullscreenPlaceId;
        newSdkBridge.defaultTopPlaceId = AndroidTopPlaceId;
        newSdkBridge.defaultBottomPlaceId = AndroidBottomPlaceId;
#endif
        if (newSdkBridge == null)
            newSdkBridge = new AdsSdkBridge();

        newSdkBridge.defaultServer = this.server;
        newSdkBridge.defaultDebug = this.debug;
        newSdkBridge.gameObject = this.gameObject;

        return newSdkBridge;
    }

    void OnApplicationPause(bool pause)
    {
        if (sdkBridge != null)
            sdkBridge.OnApplicationPause(pause);
    }

    void OnApplicationFocus(bool focus)
    {
        if (sdkBridge != null)
            sdkBridge.OnApplicationFocus(focus);
    }

    void OnApplicationQuit()
    {
        if (sdkBridge != null)
            sdkBridge.OnApplicationQuit();
    }

    void OnDestroy()
    {
        if (sdkBridge != null)
            sdkBridge.OnDestroy();
    }

    void Update()
    {
        if (sdkBridge != null)
            sdkBridge.Update();
    }

    //
    // Invoked by iOS native code
    //
    private void ExecuteMessage(string message)
    {
        Debug.Log("ExecuteMessage. " + message);
        if (this.sdkBridge != null)
            this.sdkBridge.OnMessage(message);
    }
}
