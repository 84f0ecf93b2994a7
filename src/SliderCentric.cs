/*
 * Turns wheel drags, arrow-strip touches or device tilt into a steering value where 0.5 is
 * straight, and Update feeds it to the player's CarController each frame. The value lives in
 * static fields, so every instance and readers such as the steering-wheel visual share it. Init
 * picks the mode from saved settings and rewires the input events. Touch handlers write steerValue
 * directly, while a release or SetSteerValue starts a tween back to 0.5 whose output Update copies
 * in while needTween is set. Nothing reaches the car until Update has found it through
 * PlayerCarManager.
 */
using UnityEngine;
using Holoville.HOTween;

public class SliderCentric : MonoBehaviour
{
    public enum Type
    {
        Wheel,
        Gyroscope,
        Arrows
    }

    public Type type;
    public GameObject wheel;
    public GameObject arrows;
    public float arrowsReturnTime = 0.2f;
    public float returnTime = 1f;
    public float steerMultiplier = 2f;
    public float tweenTimer = 0.2f;
    public Vector2 clampValue = new Vector2(-250, 250);

    /// <summary>
    /// While set, the wheel drag begin and move handlers ignore input; InitEvents clears it.
    /// </summary>
    public static bool wheelLocked = false;

    public CarController car;


    [HideInInspector] public float fromValue = 0.5f;
    private static bool _isActive = true;

    public static bool isActive
    {
        get { return _isActive; }
        set { _isActive = value; }
    }

    /// <summary>
    /// Value most recently sent to the car by Update; Wheel mode compares against it to decide
    /// whether to send again.
    /// </summary>
    public static float lastSteerValue = 0.5f;
    public static float steerValue = 0.5f;
    /// <summary>
    /// While true, drag moves are ignored; SetSteerValue sets it and Update clears it after just
    /// over 0.2 seconds.
    /// </summary>
    private bool delay = true;
    /// <summary>
    /// Written by the return tween on each step; Update copies it into steerValue while needTween
    /// is set.
    /// </summary>
    public float tweenValue = 0.5f;
    public float sliderValue
    {
        get { return steerValue; }
    }

    public float gyroMultiplier = 1.3f;

    public TBPress arrowPress;
    public TBDrag arrowDrag;
    public SteeringSlider steeringSlider;

    public float arrowsScale = 1;

    public TBDrag drag;

    void Awake()
    {
        isActive = true;
    }

    public void Init()
    {
        // Unsubscribes using the previous type before type is reassigned, so handlers added for
        // the old mode don't stay attached.
        DeinitEvents();
       type = (Type)PlayerPrefs.GetInt("SettingsTypeControl", 0);
        wheel.SetActive(false);
        arrows.SetActive(false);

        // Gyroscope mode shows neither control, since both were just hidden.
        if (type == Type.Wheel)
        {
            // The wheel graphic is shown only when the handlingVisible setting is 1 (default 1);
            // its events are wired either way.
            bool visible = PlayerPrefs.GetInt("handlingVisible", 1) == 1;
            wheel.SetActive(visible);
        }
        if (type == Type.Arrows)
        {
            arrows.SetActive(true);
        }
        InitEvents();
    }

    void OnDisable()
    {
        DeinitEvents();
    }

    void InitEvents()
    {
        wheelLocked = false;
        steerValue = 0.5f;
        lastSteerValue = 0.5f;
        tweenValue = 0.5f;
        delay = false;

        if (type == Type.Wheel)
        {
            drag.OnDragBegin += OnDragBegin;
            drag.OnDragMove += OnDragMove;
            drag.OnDragEnd += OnDragEnd;
        }
        if (type == Type.Arrows)
        {
            arrowPress.OnPress += OnArrowsPress;
            // A global finger-up, so lifting any finger releases the arrow lock, not only the one
            // that pressed.
            FingerGestures.OnFingerUp += OnArrowsRelease;
            arrowDrag.OnDragMove += OnArrowsDrag;
        }
    }

    void DeinitEvents()
    {
        if (type == Type.Wheel)
        {
            drag.OnDragBegin -= OnDragBegin;
            drag.OnDragMove -= OnDragMove;
            drag.OnDragEnd -= OnDragEnd;
        }
        if (type == Type.Arrows)
        {
            arrowPress.OnPress -= OnArrowsPress;
            FingerGestures.OnFingerUp -= OnArrowsRelease;
            arrowDrag.OnDragMove -= OnArrowsDrag;
        }
    }

    private void GyroscopeInput()
    {
        if (!isActive)
        {
            return;
        }
        // A roll of 0.2 with gyroMultiplier 1.3 gives 0.5 + 0.26 = 0.76. Inside the 0.018 dead
        // zone the value is left as is, and because lockInput is cleared here, Update then eases
        // it back toward 0.5.
        float roll = Input.acceleration.x;
        lockInput = false;
        if (Mathf.Abs(roll) > 0.018f)
        {
            steerValue = Mathf.Clamp(0.5f + roll*gyroMultiplier, clampValue.x, clampValue.y);
        }
    }

    private bool lockInput;

    private void OnArrowsPress(TBPress press)
    {
        if (lockInput)
        {
            return;
        }
        // Projects the slider's world position to screen space through the first Camera under this
        // object's root, then takes its offset from the finger.
        Vector3 P = transform.root.GetComponentInChildren<Camera>().WorldToScreenPoint(steeringSlider.transform.position);
        Vector2 R = (Vector2)P - press.FingerPos;
        lockInput = true;
        // The horizontal gap is scaled by range.x and halved around 0.5: with range.x of -1, a gap
        // R.x of -0.4 gives 0.7. lockInput then blocks further presses and Update's return drift
        // until a finger lifts.
        steerValue = (R.x / steeringSlider.range.x / 2 + 0.5f);
    }

    private void OnArrowsRelease(int fingerIndex, Vector2 fingerPos, float timeHeldDown)
    {
        lockInput = false;
    }

    private void OnArrowsDrag(TBDrag tbDrag)
    {
        lockInput = true;
        // A MoveDelta.x of 20 with arrowsScale 1 adds 0.2.
        steerValue += tbDrag.MoveDelta.x * arrowsScale * 0.01f;
        steerValue = Mathf.Clamp(steerValue, clampValue.x, clampValue.y);
    }

    private void OnDragBegin(TBDrag drag)
    {
        if (wheelLocked)
        {
            return;
        }
        if (isPaused||!isActive)
        {
            return;
        }
        // Only the first finger owns the wheel; later fingers are ignored until it ends.
        if (touched)
        {
            return;
        }

        needTween = false;
        // Stops any return-to-centre tween so it no longer overwrites the value being dragged.
        TweenerGlobal.instance.removeTweens(this);
        index = drag.FingerIndex;
        touched = true;
    }

    private void OnDragMove(TBDrag drag)
    {
        if (wheelLocked)
        {
            return;
        }
        if (isPaused||!isActive)
        {
            return;
        }

        if (!touched)
        {
            return;
        }
        if (delay)
        {
            return;
        }
        needTween = false;
        Vector2 V = drag.MoveDelta;
        float delta = 0;
        // Uses whichever axis moved more, so vertical swipes steer too, and ties go to y. A delta
        // of (3, -10) with steerMultiplier 2 subtracts 0.2.
        if (Mathf.Abs(V.x) > Mathf.Abs(V.y))
        {
            delta = V.x;
        }
        else
        {
            delta = V.y;
        }
        steerValue += delta * steerMultiplier * 0.01f;
        steerValue = Mathf.Clamp(steerValue, clampValue.x, clampValue.y);
    }

    private void OnDragEnd(TBDrag drag)
    {
        touched = false;
        needTween = true;
        // Runs with no pause or touch check and tweens from the released value to 0.5 over
        // returnTime.
        fromValue = steerValue;
        TweenerGlobal.instance.removeTweens(this);
        // The tag lets removeTweens(this) cancel it; OnTweenComplete writes the final value and
        // clears needTween.
        TweenerGlobal.instance.addTween(this, returnTime, fromValue, 0.5f).onUpdate((obj, value) =>
        {
            tweenValue = value;
        }).onComplete((obj) =>
        {
            OnTweenComplete();
        }).tag(this);
    }


    public bool needTween;
    private bool isPaused;

    private float delayTimer = 0;

    void OnFingerDragBegin(int fingerIndex, Vector2 pos, Vector2 start)
    {
        if (wheelLocked)
        {
            return;
        }
        if (isPaused||!isActive)
        {
            return;
        }
        if (touched)
        {
            return;
        }
        needTween = false;
        TweenerGlobal.instance.removeTweens(this);
        index = fingerIndex;
        touched = true;
    }

    void OnFingerDragMove(int fingerIndex, Vector2 pos, Vector2 delta)
    {
        if (wheelLocked)
        {
            return;
        }
        if (isPaused||!isActive)
        {
            return;
        }
       
        if (!touched)
        {
            return;
        }
        if(delay)
        {
            return;
        }

        needTween = false;

        float d = 0;
        if (Mathf.Abs(delta.x) > Mathf.Abs(delta.y))
        {
            d = delta.x;
        }
        else
        {
            d = delta.y;
        }
        // Scaled by frame time instead of the fixed 0.01, so the same swipe moves the value less
        // at higher frame rates.
        steerValue += d * steerMultiplier * Time.deltaTime;
        steerValue = Mathf.Clamp(steerValue, clampValue.x, clampValue.y);
    }

    void OnFingerDragEnd(int fingerIndex, Vector2 pos)
    {
        if (isPaused||!isActive)
        {
            return;
        }
        // A release by the finger the nitro button is tracking is ignored, which leaves the wheel
        // touched.
        if (index == NitroButton.activeIndex)
        {
            return;
        }
        if (!touched)
        {
            return;
        }
        touched = false;

        needTween = true;
        fromValue = steerValue;
        TweenerGlobal.instance.removeTweens(this);
        TweenerGlobal.instance.addTween(this, returnTime, fromValue, 0.5f).onUpdate((obj, value) =>
        {
            tweenValue = value;
        }).onComplete((obj) =>
        {
            OnTweenComplete();
        }).tag(this);
    }

    Tweener tween;
    bool touched;
    int index;

    void Update()
    {
        // Pause state is sampled here once per frame, and the input handlers see the value from
        // the last Update.
        isPaused = PlayerCarManager.GetInstance().gameIsPaused;

        if (isPaused)
        {
            return;
        }
        // The car is fetched lazily from the player's avatar; the frame it is found still returns,
        // so control starts on the next frame.
        if (car == null)
        {
            if (PlayerCarManager.GetInstance().carAvatar != null)
            {
                car = PlayerCarManager.GetInstance().carAvatar.GetComponent<CarController>();
            }
            return;
        }
        if (delay)
        {
            delayTimer += Time.deltaTime;
            if (delayTimer > 0.2f)
            {
                delay = false;
                delayTimer = 0;
            }
        }

        if (type == Type.Wheel)
        {
            if (needTween)
            {
                steerValue = tweenValue;
            }
            // True unless the current and last values are both exactly 0.5, so the car is updated
            // every frame except while resting at centre.
            if(steerValue != 0.5f || steerValue != lastSteerValue)
            {
                car.OnSliderChange(steerValue);
                lastSteerValue = steerValue;
            }
            
        }
        if (type == Type.Arrows || type == Type.Gyroscope)
        {

            if (type == Type.Gyroscope)
            {
                GyroscopeInput();
            }
            if (needTween)
            {
                steerValue = tweenValue;
            }
            else
            {
                if (!lockInput)
                {
                    // With no tween and no held input, the value drifts to 0.5 by arrowsReturnTime
                    // times the fixed step each frame; 0.2 with a 0.02 step moves 0.004 per frame.
                    steerValue = Mathf.MoveTowards(steerValue, 0.5f, arrowsReturnTime * Time.fixedDeltaTime);
                }
                
                // The on-screen slider is only repositioned while no tween is running.
                steeringSlider.SetValue(steerValue);
            }
            car.OnSliderChange(steerValue);
            lastSteerValue = steerValue;
        }
    }

    public void OnTweenComplete()
    {
        steerValue = tweenValue;
        needTween = false;
    }

    /// <summary>
    /// forced lets callers set the value while paused; car must already be assigned, because it is
    /// called straight away.
    /// </summary>
    public void SetSteerValue(float val, bool forced = false)
    {
        if (isPaused&&!forced)
            return;
        steerValue = val;
        car.OnSliderChange(steerValue);
        delay = true;
        // In Arrows or Gyroscope mode, or when a return tween was already running, the set value
        // eases back to 0.5 over tweenTimer; otherwise a Wheel value holds until the next drag.
        if (needTween || type == Type.Arrows || type == Type.Gyroscope)
        {
            needTween = true;
            fromValue = val;
            TweenerGlobal.instance.removeTweens(this);
            TweenerGlobal.instance.addTween(this, tweenTimer, fromValue, 0.5f).onUpdate((obj, value) =>
            {
                tweenValue = value;
            }).onComplete((obj) =>
            {
                OnTweenComplete();
            }).tag(this);
        }
    }

    public GameObject linkedNitroButton;
}
