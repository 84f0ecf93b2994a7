/*
 * Orbits the camera around a target by touch drag. Drags are ignored until the first touch-down,
 * which calls initCLick to seed the goal angles from the smoothed ones and to measure the orbit
 * distance. After that, each LateUpdate adds the first touch's drag inside the screen zone to x
 * and y. It then eases the smoothed angles toward them, clamps them, and places the camera
 * distance units from the target along that rotation.
 */
using UnityEngine;
using ME;

public class MapRotation : MonoBehaviour {

    public Transform target;
    public float distance = 10.0f;
    public float xSpeed = 250.0f;
    public float ySpeed = 120.0f;

    public float yMinLimit = -20f;
    public float yMaxLimit = 80f;
    public float xMinLimit = -20f;
    public float xMaxLimit = 20f;

    public float smoothTime = 0.3f;

    public float x = 0.0f;
    public float y = 0.0f;

    public Rect touchZoneClamp;

    private float xSmooth = 0.0f;
    private float ySmooth = 0.0f;
    private float xVelocity = 0.0f;
    private float yVelocity = 0.0f;

    Vector3 posSmooth = Vector3.zero;

    bool started = false;

    void Start()
    {
        Vector3 angles = transform.eulerAngles;
        x = angles.y;
        y = angles.x;
        // Start reads x and y from the euler angles, but the first touch-down copies xSmooth and
        // ySmooth (set to 1 here) over them.
        xSmooth = 1.0f;
        ySmooth = 1.0f;
        xVelocity = 0.0f;
        yVelocity = 0.0f;

    }

    void LateUpdate()
    {
        if (target)
        {
            if (TouchInput.isTouchDown())
            {
                initCLick();
            }
            if (!started)
            {
                return;
            }
			if(TouchInput.touchCount > 0)
			{
				Vector2 pos = TouchInput.touches[0].position;
				// touchZoneClamp acts as margins: x and y are the left and bottom insets, width
				// and height the right and top insets. For example, x=50 and width=50 on an
				// 800-wide screen accept drags only for 50 <= pos.x <= 750.
				if(pos.x >= touchZoneClamp.x &&
                    pos.x <= Screen.width - touchZoneClamp.width &&
                    pos.y >= touchZoneClamp.y &&
                    pos.y <= Screen.height - touchZoneClamp.height)
				{
                    Vector2 deltaPos = TouchInput.touches[0].deltaPosition;

                    x += deltaPos.x * xSpeed * 0.02f;
                    y -= deltaPos.y * ySpeed * 0.02f;
				}
			}

            // Clamping after SmoothDamp keeps the smoothed angle inside the limits, but x and y
            // are not clamped. A drag past a limit must therefore be undone before the view moves
            // back.
            xSmooth = Mathf.SmoothDamp(xSmooth, x, ref xVelocity, smoothTime);
            xSmooth = ClampAngle(xSmooth, xMinLimit, xMaxLimit);
            ySmooth = Mathf.SmoothDamp(ySmooth, y, ref yVelocity, smoothTime);
            ySmooth = ClampAngle(ySmooth, yMinLimit, yMaxLimit);

            // ySmooth pitches around X and xSmooth rolls around Z, both negated, and yaw stays
            // zero.
            Quaternion rotation = Quaternion.Euler(-ySmooth, 0, -xSmooth);

            posSmooth = target.position;
            transform.rotation = rotation;
            // Places the camera distance units back along the rotated -Z axis from the target.
            transform.position = rotation * new Vector3(0.0f, 0.0f, -distance) + posSmooth;
        }
    }
    void initCLick()
    {
        x = xSmooth;
        y = ySmooth;
        xSmooth = x;
        ySmooth = y;
        // Distance is remeasured on every touch-down, so the orbit keeps the current separation
        // rather than the inspector value.
        distance = (transform.position - target.position).magnitude;
        started = true;
    }

    static float ClampAngle(float angle, float min, float max)
    {
        return Mathf.Clamp(angle, min, max);
    }
}
