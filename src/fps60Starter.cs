/*
 * Sets the key and device lock for ObscuredPrefs when awake, then sets the frame rate and keeps
 * the screen from sleeping.
 */
using UnityEngine;
using CodeStage.AntiCheat.ObscuredTypes;

/// <summary>
/// set fps to 60
/// </summary>
public class fps60Starter : MonoBehaviour {

    /// <summary>
    /// Written to Application.targetFrameRate in Start.
    /// </summary>
    public int framerate = 60;

    private void Awake()
    {
        ObscuredPrefs.SetNewCryptoKey("YOUR_CRYPTO_KEY");
        CheatToolkit.lockedToDevice = true;
    }

    void Start()
    {
        Application.targetFrameRate = framerate;
        Screen.sleepTimeout = SleepTimeout.NeverSleep;
    }
}
