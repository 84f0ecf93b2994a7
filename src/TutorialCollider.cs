/*
 * Runs the same per-step overlap test as a checkpoint, but passes itself, with its pointName, to
 * TutorialStart.OnCollision. The car collider is fetched on enable and fetched again each step
 * while it is null.
 */
using ME;
using ME.MEMath;
using UnityEngine;

public class TutorialCollider : MonoBehaviour
{
    public string pointName;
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
            // Skips the overlap test on the step in which the collider is fetched.
            carCollider = PlayerCarManager.GetInstance().GetCollider();
            return;
        }

        ME.MEMath.Bounds.HitInfo hitInfo = default(ME.MEMath.Bounds.HitInfo);
        if (meCollider.Intersects(carCollider, ref hitInfo))
        {
            // Called on every step the colliders overlap, because nothing here sets fired.
            tutorialMain.OnCollision(this);
        }
    }

    /// <summary>
    /// Draws the collider bounds in the editor as a faint green box.
    /// </summary>
    void OnDrawGizmos()
    {
        var color = Color.green;
        color.a = 0.2f;
        Gizmos.color = color;
        var bounds = meCollider.GetBounds();
        GizmosExt.DrawCube(bounds.center, bounds.size, bounds.rotation, false);
    }
}
