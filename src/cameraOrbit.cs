using UnityEngine;

/// <summary>
/// The garage orbit camera.
/// </summary>
public class cameraOrbit : MonoBehaviour {

    /// <summary>
    /// Yaw in degrees.
    /// </summary>
    public float x;
}
