/*
 * Moves the camera rig to follow a target with damping, adds the indicator's drift from its start
 * scaled by strength, and can shake or change the field of view. Static calls go to the instance
 * set in Awake, so they need that instance to exist first.
 */
using System;
using UnityEngine;
using System.Collections.Generic;
using ME;
using PathologicalGames;

/// <summary>
/// this components controls the camera aberration according input tilt and smooth; can shake camera
/// </summary>
[ExecuteInEditMode]
public class shaker: MonoBehaviourExt
{
    //аберация 
    public Transform indicator;//transform of empty
    public float strength;
    public bool useFollow = true;
    /// <summary>
    /// Limits the target's z, and the followed z, to the range minus this to plus this.
    /// </summary>
    public float maxOffset = 20;//the maximum distatcne the aberration can reach
    public LayerMask layersAfterCrash;
    private Vector3 indicatorInitPos;
    /// <summary>
    /// the distance the aberration was offset in last frame
    /// </summary>
    public Vector3 deltaOffset;

    public Transform target; //gets the value from steering controller
    private Vector3 lastPos;
    public float damping = 2;
    private float initCenterZ;
    /// <summary>
    /// The starting offset from the target to the camera; it is kept during follow.
    /// </summary>
    private Vector3 delta;

    public ME.Tweener tweener;

    private static shaker instance;

    public Camera[] cameras;

    private bool cinematicPlaying;

    private Coroutine shakeRoutine;
    private float strengthBeforeShake;

    /// <summary>
    /// Raises strength to 3 for half a second; a new call during a shake restarts the timer.
    /// </summary>
    public static void Shake()
    {
        instance.Shake_INTERNAL();
    }

    public static void ChangeFieldOfView(float k)
    {
        instance.ChangeFieldOfView_INTERNAL(k);
    }

    private void ChangeFieldOfView_INTERNAL(float k)
    {
        float fovMin = 30;
        float fovMax = 40;
        // Lerp clamps k to the range 0 to 1, so k 0.5 gives 35 degrees for every camera.
        float v = Mathf.Lerp(fovMin, fovMax, k);
        foreach (var cam in cameras)
        {
            cam.fieldOfView = v;    
        }
    }

    void Awake()
    {
        // ExecuteInEditMode runs Awake in the editor too; this return keeps setup to play mode.
        if (!Application.isPlaying) return;
        
        if (cameras == null || cameras.Length == 0)
        {
            // The true argument also finds cameras on inactive children.
            cameras = GetComponentsInChildren<Camera>(true);
        }

        instance = this;
        propsMover.canMove = true;
        LBMobBehaviour.canMove = true;



        // The rig starts at the indicator's first position, which later serves as the zero point
        // for deltaOffset.
        indicatorInitPos = indicator.position;
        transform.position = indicatorInitPos;

        if (target != null)
        {
            delta = transform.position - target.position;
        }
        else
        {
            delta = Vector3.zero;
        }

        lastPos = transform.position;//source :camerapos

        tweener.removeTweens(this);
    }

    void Shake_INTERNAL()
    {
        float oldStrength = strength;
        if (shakeRoutine != null)
        {
            StopCoroutine(shakeRoutine);
            // If a shake is running, strength is already 3, so the saved value is restored; with
            // strength 1, two quick shakes still return to 1.
            oldStrength = strengthBeforeShake;
        }
        strengthBeforeShake = oldStrength;
        strength = 3f;

        shakeRoutine = StartCoroutine(StopShake(oldStrength));
    }

    System.Collections.IEnumerator StopShake(float oldStrength)
    {
        yield return new WaitForSeconds(0.5f);

        strength = oldStrength;
        shakeRoutine = null;
    }

    void Update()
    {
        if (!Application.isPlaying) return;
        if (instance.cinematicPlaying) return;

        deltaOffset = indicatorInitPos - indicator.position;

        if (!target) return;
        // If the target was missing during Awake, the offset is taken on the first frame that has
        // a target.
        if (delta.magnitude == 0) delta = transform.position - target.position;

        Vector3 movedTargetPosition = target.position;
        movedTargetPosition.z = Mathf.Clamp(movedTargetPosition.z, -maxOffset, maxOffset);

        Vector3 movedPosWithDelta = movedTargetPosition + delta;
        movedPosWithDelta.z = Mathf.Clamp(movedPosWithDelta.z, -maxOffset, maxOffset);

        Vector3 moveToPos = lastPos;
        moveToPos.x = indicatorInitPos.x;
        // Height catches up twice as fast as depth, and x stays at the indicator's start.
        moveToPos.y = Mathf.Lerp(moveToPos.y, movedPosWithDelta.y, (damping) * Time.deltaTime * 2f);
        moveToPos.z = Mathf.Lerp(moveToPos.z, movedPosWithDelta.z, (damping) * Time.deltaTime);

        lastPos = moveToPos;
        if (useFollow == false)
        {
            // With following turned off, the rig stays at its start and moves only by the
            // indicator's offset.
            lastPos = indicatorInitPos;
        }

        // If the indicator drifts by -1 in z and strength is 3, the camera moves 3 units in +z.
        transform.position = lastPos + deltaOffset * strength;
    }

    public static void ShowCrash(Vector3 collisionPoint, bool fromRight, bool returnBack, float duration = 2.0f, Action onCompleted = null)
    {
        
        // Calls onCompleted at once and does not read the other arguments.
        if (onCompleted != null)
        {
            onCompleted();
        }
    
    }
}
