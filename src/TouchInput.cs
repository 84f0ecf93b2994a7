/*
 * Static touch queries over Unity's Input that cache per-frame results, so repeated calls in one
 * frame agree. isTap counts a press and release of the first touch as a tap when the release comes
 * within 0.2 seconds, the position moved at most 50 pixels, and the last position lies outside a
 * fixed screen rectangle. touches mirrors the first touch into a reused one-element array.
 */
using UnityEngine;

public class TouchInput : MonoBehaviour
{
    private static Vector3 lastMousePosition;
    private static int lastMousePositionFrameStamp;
    private static Vector2 delta;
    private static iTouch[] itouches;
    private static bool tap;
    private static bool tapPushTemp;
    private static float tapPushedStartTime;
    private static bool thisFrameTapResult;
    private static bool touchDown;
    private static bool thisFrameTouchDownResult;
    private static Vector2 startTapPosition;
    private static int lastFrame = -1;
    private static int touchLastFrame = -1;

    public static int touchCount
    {
        get
        {
            return Input.touchCount;
        }
    }

    /// <summary>
    /// Only the first call in a rendered frame reads Input; later calls in that frame return the
    /// cached value.
    /// </summary>
    public static bool isTouchDown()
    {
        if (Time.renderedFrameCount == touchLastFrame)
        {
            return thisFrameTouchDownResult;
        }
        if (Input.touchCount > 0)
        {
            touchDown = Input.GetTouch(0).phase == TouchPhase.Began;
        }
        else
        {
            touchDown = false;
        }
        thisFrameTouchDownResult = touchDown;

        touchLastFrame = Time.renderedFrameCount;
        return touchDown;
    }

    public static bool isTouchUp()
    {
        bool flag = false;
        if (Input.touchCount > 0)
        {
            flag = Input.GetTouch(0).phase == TouchPhase.Ended;
        }
        return flag;
    }

    public static bool isTap()
    {
        tap = touchCount > 0 && touches[0].tapCount > 0;
        if (Time.renderedFrameCount == lastFrame)
        {
            return thisFrameTapResult;
        }
        // A new press records its time and position and is never reported as a tap itself.
        if (tap && !tapPushTemp)
        {
            tapPushedStartTime = Time.realtimeSinceStartup;
            tapPushTemp = true;
            startTapPosition = touches[0].position;
            return false;
        }
        else
        {
            // After release, touches still holds the last known position. A move from x=100 to
            // x=130 passes the 50-pixel limit; a move to x=160 is rejected, and tapPushTemp stays
            // set until the 0.2-second window runs out.
            if (!tap && tapPushTemp && Time.realtimeSinceStartup < tapPushedStartTime + 0.2f)
            {
                if ((touches[0].position - startTapPosition).magnitude > 50)
                {
                    return false;
                }
                if(checkForGUI(touches[0].position))
                    return false;

                lastFrame = Time.renderedFrameCount;
                tapPushTemp = false;
                thisFrameTapResult = true;
                return true;
            }
            if (!tap)
            {
                tapPushTemp = false;
            }
            thisFrameTapResult = false;
            return false;
        }
    }

    private static bool checkForGUI(Vector2 click_position)
    {
        // A release at, for example, (950, 400) falls inside this rectangle and is not reported as
        // a tap.
        if (click_position.x > 920 && click_position.y > 300 && click_position.y < 530)
            return true;

        return false;
    }


    public static void resetTap() {
        thisFrameTapResult = false;
    }

    /// <summary>
    /// Marks the current frame as evaluated with no tap, so later isTap calls in this frame return
    /// false.
    /// </summary>
    public static void lockThisFrameTap()
    {
        lastFrame = Time.renderedFrameCount;
        thisFrameTapResult = false;
    }

    public static iTouch[] touches
    {
        get
        {
            // Created once and reused, so callers holding the array see later updates; while no
            // touch is active, the previous values stay in place.
            if (itouches == null)
            {
                itouches = new iTouch[1];
                itouches[0] = new iTouch(Vector3.zero, Vector2.zero, 0);
            }
            if (Input.touchCount > 0)
            {
                itouches[0].position = Input.touches[0].position;
                itouches[0].deltaPosition = Input.touches[0].deltaPosition;
                itouches[0].tapCount = Input.touches[0].tapCount;
            }
            return itouches;
        }
    }

    public class iTouch
    {
        public Vector2 position;
        public Vector2 deltaPosition;
        public int tapCount;

        public iTouch(Vector2 _position, Vector2 _deltaPosition, int _tapCount)
        {
            position = _position;
            deltaPosition = _deltaPosition;
            tapCount = _tapCount;
        }
    }
}
