using UnityEngine;

/// <summary>
/// The garage orbit camera.
/// </summary>
public class cameraOrbit : MonoBehaviour {

    public Transform target;
    public float distance = 10f;

    /// <summary>
    /// Yaw in degrees.
    /// </summary>
    public float x;

    /// <summary>
    /// Pitch in degrees.
    /// </summary>
    public float y = 20f;

    void LateUpdate() {
        if (target == null) {
            return;
        }
        Quaternion rotation = Quaternion.Euler(y, x, 0f);
        transform.rotation = rotation;
        transform.position = target.position + rotation * new Vector3(0f, 0f, -distance);
    }
}
