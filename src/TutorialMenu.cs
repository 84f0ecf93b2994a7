/*
 * Starts the tutorial race on a tap or click: it records 1 under prefsKeyStarted in PlayerPrefs,
 * then calls MissionObserver.StartRace.
 */
using UnityEngine;

public class TutorialMenu : MonoBehaviour 
{
    public TBTap tap;
    public string prefsKeyStarted = "TutorialStarted";

    public void OnEnable()
    {
        if (tap != null)
        {
            tap.OnTap += OnTap;
        }
    }

    public void OnDisable()
    {
        if (tap != null)
        {
            tap.OnTap -= OnTap;
        }
    }

    void OnClick()
    {
        // The click path reuses the tap handler, passing no component.
        OnTap(null);
    }

    void OnTap(TBComponent a)
    {
        // Taps that arrive while the component is disabled are ignored.
        if (!enabled)
        {
            return;
        }

        StartTutorial();
    }

    void StartTutorial()
    {
        PlayerPrefs.SetInt(prefsKeyStarted, 1);
        MissionObserver.StartRace();
    }
}
