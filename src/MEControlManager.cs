/*
 * Picks which of two touch sliders is used from saved prefs and publishes it in a static field in
 * Awake. In Start it enables that slider and its nitro button, disables the other, and initialises
 * it.
 */
using UnityEngine;

public class MEControlManager : MonoBehaviourExt {
    public static MEControlManager instance{ get; private set;}
    public SliderCentric right;
    public SliderCentric left;
    public static SliderCentric touchPanel;
    int handlingType;

    void Awake()
    {

        instance = this;
        // A value of 1, the default, selects the left panel; any other value selects the right.
        handlingType = PlayerPrefs.GetInt("handlingRight", 1);
        if (PlayerPrefs.GetInt("SettingsTypeControl", 0) == (int)SliderCentric.Type.Gyroscope)
        {
            // Gyroscope control flips the saved side, so handlingRight 1 with the gyroscope gives
            // 0 and selects the right panel.
            handlingType = handlingType == 0 ? 1 : 0;
        }
        if (handlingType == 1)
        {
            touchPanel = left;
        }
        else
        {
            touchPanel = right;
        }
    }
    void Start()
    {
        handlingType = PlayerPrefs.GetInt("handlingRight", 1);
        if (PlayerPrefs.GetInt("SettingsTypeControl", 0) == (int)SliderCentric.Type.Gyroscope)
        {
            handlingType = handlingType == 0 ? 1 : 0;
        }
        if (handlingType == 1)
        {
            touchPanel = left;
            touchPanel.linkedNitroButton.SetActive(true);
            right.gameObject.SetActive(false);
            right.linkedNitroButton.SetActive(false);
            left.gameObject.SetActive(true);
        }
        else
        {
            touchPanel = right;
            touchPanel.linkedNitroButton.SetActive(true);
            left.gameObject.SetActive(false);
            left.linkedNitroButton.SetActive(false);
            right.gameObject.SetActive(true);
        }
        
        touchPanel.Init();
    }
}
