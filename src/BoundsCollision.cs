/*
 * Places an offset box at the owner's live position and rotation as a MathX.Bounds, and draws it
 * as a yellow gizmo when drawBounds is set.
 */
using UnityEngine;

[ExecuteInEditMode]
public class BoundsCollision : MonoBehaviour
{
    public bool drawBounds = false;
    public Transform owner;
    public Bounds bounds;
    public MathX.Bounds boundBox;
    private BoundsManager manager;
    public bool getFromCollider = false;
 

    void Awake()
    {
        if (owner == null)
        {
            owner = transform;
        }
        // Uses the raw local center once; getBounds adds the owner's current position on each
        // call.
        boundBox = new MathX.Bounds(bounds.center, bounds.size, owner.rotation);
    }
    public MathX.Bounds getBounds()
    {
        // Without an owner, a zero-size box at the origin is returned.
        if (owner == null)
        {
            return new MathX.Bounds(Vector3.zero, Vector3.zero, Quaternion.identity);
        }
        return new MathX.Bounds(owner.position + this.bounds.center, this.bounds.size, owner.rotation);
    }
    void OnDrawGizmos()
    {
        if (!drawBounds)
            return;
        Gizmos.color = Color.yellow;
        GizmosExt.DrawCube(owner.position + this.bounds.center, this.bounds.size, owner.rotation, true);
    }
}
