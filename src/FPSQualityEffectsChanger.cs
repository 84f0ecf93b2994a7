/*
 * Shows one of the low, medium or high effect objects according to the spec flags on
 * FPSQualityChecker. It re-evaluates on enable and on each OnChanged, and unsubscribes on disable.
 */
using UnityEngine;
using ME;

public class FPSQualityEffectsChanger : MonoBehaviour
{
    public GameObject activeEffect { get; private set; }
    public GameObject defaultEffect;
    public GameObject low;
    public GameObject medium;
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
        // The highest set flag wins; when high and low are both true, only high is shown.
        if (FPSQualityChecker.specEffectsHigh)
        {
            if (this.medium) this.medium.SetActive(false);
            if (this.low) this.low.SetActive(false);
            if (this.high) this.high.SetActive(true);
        }
        else if (FPSQualityChecker.specEffectsMedium)
        {
            if (this.high) this.high.SetActive(false);
            if (this.low) this.low.SetActive(false);
            if (this.medium) this.medium.SetActive(true);
        }
        else if (FPSQualityChecker.specEffectsLow)
        {
            if (this.high) this.high.SetActive(false);
            if (this.medium) this.medium.SetActive(false);
            if (this.low) this.low.SetActive(true);
        }
        else
        {
            // Only this branch touches defaultEffect: it turns it on when no spec flag is set, and
            // no other branch turns it off.
            if (this.high) this.high.SetActive(false);
            if (this.medium) this.medium.SetActive(false);
            if (this.low) this.low.SetActive(false);
            if (this.defaultEffect) this.defaultEffect.SetActive(true);
        }
    }
}
