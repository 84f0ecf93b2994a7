/*
 * Switches between the low and high weather objects using FPSQualityChecker's flags, refreshing on
 * enable and on each OnChanged.
 */
using UnityEngine;
using ME;

public class FPSQualityWeatherChanger : MonoBehaviour
{
    public GameObject low;
    public GameObject high;

    void Awake()
    {
    }

    public void OnEnable()
    {
        FPSQualityChecker.OnChanged += OnChanged;
        OnChanged();
    }
    
    public void OnDisable()
    {
        FPSQualityChecker.OnChanged -= OnChanged;
    }
    
    public void OnChanged()
    {
        if (FPSQualityChecker.weatherEffectsHigh)
        {
            if (this.high != null) this.high.SetActive(true);
            if (this.low != null) this.low.SetActive(false);
        }
        else
        {
            if (this.high != null) this.high.SetActive(false);
            // The low flag matters only when the high flag is off, so the two objects are never
            // active together.
            if (FPSQualityChecker.weatherEffectsLow)
            {
                if (this.low != null) this.low.SetActive(true);
            }
            else
            {
                if (this.low != null) this.low.SetActive(false);
            }
        }
    }
}
