/*
 * Reflects FPSQualityChecker's light flags. Real-time and projector lights are never active
 * together, and the real-time light takes priority. It refreshes on enable and on each OnChanged.
 */
using UnityEngine;
using ME;

public class FPSQualityLightChanger : MonoBehaviour
{
    public GameObject showIfFound;
    public GameObject realTimeLight;
    public GameObject projectorLight;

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
        // This flag is read only on enable and when OnChanged fires; setting qualityFound by
        // itself does not refresh showIfFound.
        if (FPSQualityChecker.qualityFound)
        {
            if (this.showIfFound != null) this.showIfFound.SetActive(true);
        }
        else
        {
            if (this.showIfFound != null) this.showIfFound.SetActive(false);
        }
        if (FPSQualityChecker.realTimeLight)
        {
            if (this.realTimeLight != null) this.realTimeLight.SetActive(true);
            if (this.projectorLight != null) this.projectorLight.SetActive(false);
        }
        else
        {
            if (this.realTimeLight != null) this.realTimeLight.SetActive(false);
            // The projector light is considered only when the real-time light is off.
            if (FPSQualityChecker.projectorLight)
            {
                if (this.projectorLight != null) this.projectorLight.SetActive(true);
            }
            else
            {
                if (this.projectorLight != null) this.projectorLight.SetActive(false);
            }
        }
    }
    
}
