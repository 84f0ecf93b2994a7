/*
 * Tilts and shifts a road tile once the player car's collider touches this trigger collider, using
 * a tween driven by two animation curves. Start captures the tile's starting position, OnEnable
 * restores rotation and position and re-arms the trigger, and FixedUpdate fires the tween at most
 * once per enable.
 */
using UnityEngine;

public class RotationRoadCollider : MonoBehaviour
{
    public Transform roadTile;
    public Vector3 startAngles;
    public Vector3 endAngles;
    public Vector3 positionDelta;
    public AnimationCurve curveRotation;
    public AnimationCurve curvePosition;
    public ME.MECollider currentCollider;
    public ME.MECollider carCollider;
    public ME.Tweener tweener;
    public float time = 1;
    private Vector3 initPosition;
    private bool initPositionCaptured = false;

    bool fired = false;

    public void Start()
    {
        initPosition = roadTile.position;
        initPositionCaptured = true;
    }
    
    public void OnEnable()
    {
        fired = false;
        roadTile.rotation = Quaternion.identity;
        // Start runs after the first OnEnable, so the first enable has no captured position to
        // restore.
        if (initPositionCaptured)
        {
            roadTile.position = initPosition;
        }
        if (carCollider == null)
        {
            carCollider = PlayerCarManager.GetInstance().GetCollider();
            return;
        }
    }
    
    public void FixedUpdate()
    {
        if(fired) { return; }

        if(carCollider == null)
        {
            carCollider = PlayerCarManager.GetInstance().GetCollider();
            return;
        }
        
        ME.MEMath.Bounds.HitInfo hitInfo = new ME.MEMath.Bounds.HitInfo();

        if (currentCollider.Intersects(carCollider, ref hitInfo))
        {
            fired = true;
            StartRotation();
        }
    }
    
    public void StartRotation()
    {
        // Clears tweens on this tile before adding a new one, and the tag on the tween ties it to
        // the tile for that removal.
        tweener.removeTweens(roadTile);
        tweener.addTween<Transform>(roadTile, time, 0, 1).onUpdate(delegate(Transform obj, float value) 
        {
            // Separate curves let rotation and movement follow different timing over the same 0 to
            // 1 progress.
            float valueRotation = curveRotation.Evaluate(value);
            float valuePosition = curvePosition.Evaluate(value);
            roadTile.eulerAngles = Vector3.Lerp(startAngles, endAngles, valueRotation);
            roadTile.localPosition = Vector3.Lerp(initPosition, initPosition + positionDelta, valuePosition);
        }).tag(roadTile);
    }
}
