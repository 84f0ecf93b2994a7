/*
 * Sets the global time scale when the assigned finger-down event fires or an OnClick message
 * arrives.
 */
using UnityEngine;
using ME;

public class setTimeScaleOnDown : MonoBehaviour
{

    public TBFingerDown tb;
    public float timeScale = 1f;

    /// <summary>
    /// Adding on enable and removing on disable keeps a disabled component from reacting to
    /// finger-down events.
    /// </summary>
    public void OnEnable()
    {
        if (tb != null)
        {
            tb.OnFingerDown += OnDown;
        }
    }

    public void OnDisable()
    {
        if (tb != null)
        {
            tb.OnFingerDown -= OnDown;
        }
    }

    void OnClick()
    {
        OnDown(null);
    }

    /// <summary>
    /// This changes Time.timeScale for the whole game, not just for this object.
    /// </summary>
    void OnDown(TBComponent component)
    {
        Time.timeScale = timeScale;
    }
}
