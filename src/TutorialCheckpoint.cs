/*
 * On each physics step, tests its collider against the player car's collider and calls
 * TutorialStart.RegisterCheckpoint on overlap. The car collider is fetched on enable and fetched
 * again each step while it is null.
 */
using ME;
using ME.MEMath;
using UnityEngine;

public class TutorialCheckpoint : MonoBehaviour
{
    public TutorialStart tutorialMain;
    public MECollider meCollider;

    private MECollider carCollider;
    private bool fired;

    public void Init()
    {
        Reset();
    }

    public void Reset()
    {
        fired = false;
    }

    public void OnEnable()
    {
        // May return null if the car is not ready yet; FixedUpdate fetches it again.
        carCollider = PlayerCarManager.GetInstance().GetCollider();
    }

    public void FixedUpdate()
    {
        if (fired)
        {
            return;
        }

        if (carCollider == null)
        {
            carCollider = PlayerCarManager.GetInstance().GetCollider();
            // Skips the overlap test on the step in which the collider is fetched.
            return;
        }

        ME.MEMath.Bounds.HitInfo hitInfo = default(ME.MEMath.Bounds.HitInfo);
        if (meCollider.Intersects(carCollider, ref hitInfo))
        {
            // Nothing here sets fired, so this is called on every step the two colliders overlap.
            tutorialMain.RegisterCheckpoint();
        }
    }

    /// <summary>
    /// Draws the collider bounds in the editor as a half-transparent red box.
    /// </summary>
    void OnDrawGizmos()
    {
        var color = Color.red;
        color.a = 0.5f;
        Gizmos.color = color;
        var bounds = meCollider.GetBounds();
        GizmosExt.DrawCube(bounds.center, bounds.size, bounds.rotation, false);
    }
}
