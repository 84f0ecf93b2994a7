/*
 * Sets the global time scale when the assigned tap fires or when an OnClick message reaches this
 * object.
 */
using UnityEngine;
using ME;

public class setTimeScaleOnClick: MonoBehaviour {
    public TBTap tap;
    public float timeScale = 1f;
		
    /// <summary>
    /// The handler is added on enable and removed on disable, so a disabled component stops
    /// changing the time scale on taps.
    /// </summary>
    public void OnEnable()
    {
        if (tap != null)
        {
           tap.OnTap += OnTap;
        }
    }
	
    public void OnDisable ()
    {
        if (tap != null)
        {
           tap.OnTap -= OnTap;
        }
    }
	
    /// <summary>
    /// Passes null because OnTap does not use its argument.
    /// </summary>
    void OnClick() {
       OnTap(null);
    }
	
    void OnTap(TBComponent component) {
        Time.timeScale = timeScale;
    }
}
