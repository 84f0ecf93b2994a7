/*
 * Shows the high police effect object only while policeEffectsHigh is set, checking again on
 * enable and on each OnChanged.
 */
using UnityEngine;
using ME;

public class FPSQualityPoliceChanger : MonoBehaviour
{
    public GameObject high;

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
        if (FPSQualityChecker.policeEffectsHigh)
        {
            if (this.high != null) this.high.SetActive(true);
        }
        else
        {
            if (this.high != null) this.high.SetActive(false);
        }
    }
}
