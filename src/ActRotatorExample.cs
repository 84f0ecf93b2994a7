/*
 * Spins its object about all three axes at a frame-rate-independent rate.
 */
using UnityEngine;

public class ActRotatorExample : MonoBehaviour
{
    [Range(1, 100)]
    public float speed = 5;

    void Update()
    {
        transform.Rotate(speed * Time.deltaTime, speed * Time.deltaTime, speed * Time.deltaTime);
    }
}
