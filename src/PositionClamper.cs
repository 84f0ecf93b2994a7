/*
 * Each frame after movement, keeps this object's z within plus or minus the car controller's
 * borderDistance.
 */
using UnityEngine;

public class positionClamper : MonoBehaviourExt
{
    public CarController carController;

    void LateUpdate()
    {
        if (carController == null) return;

        float border = carController.borderDistance;

        Vector3 newPosition = transform.position;
        // With border 5, a z of 7 becomes 5 and -9 becomes -5, while x and y are left unchanged.
        newPosition.z = Mathf.Clamp(newPosition.z, -border, border);
        transform.position = newPosition;
    }
}
