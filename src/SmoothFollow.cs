/*
 * Eases this object along z toward the target's z each frame while drifting along x at a set
 * speed. The easing rate grows with the saved control sensitivity and with strength. The leftover
 * gap becomes sideVelocity, which steers the front wheels, rolls the body and yaws the main
 * object. Each of these is first reset to its starting rotation, so turns don't pile up. Outside
 * code pins movement with clampRight or clampLeft; while the target pushes past the limit, the
 * object holds still, sparks run, and rail time builds toward missions until declamp logs it.
 */
using UnityEngine;
using PathologicalGames;

public class SmoothFollow : MonoBehaviour {

    /// <summary>
    /// Set in Start, so it stays null until a Start has run; the most recently started instance
    /// replaces any earlier one.
    /// </summary>
    public static SmoothFollow Instance;

    public Transform target;

    /// <summary>
    /// When positive, large moves are held back until the gap has stayed above 0.5 for this many
    /// seconds.
    /// </summary>
    private float delayTimer = 0;
    private float timer = 0;

    public GameObject carBody;
    public GameObject carMain;
    public Vector2 wheelClamp = new Vector2(-30, 30);
    public float wheelRotationMultiplier = 2f;
    public Vector2 bodyClamp = new Vector2(-30, 30);
    public float bodyRotationMultiplier = 1f;
    public float yawRotationMultiplier = 0.5f;
    public Vector2 yawClamp = new Vector2(-30, 30);

    public GameObject[] frontWheels;

    private PlayerCarManager carPlayer;
    /// <summary>
    /// Read from the first front wheel only, then applied to every front wheel as their shared base
    /// rotation.
    /// </summary>
    private Quaternion initialQuat;
    private Quaternion initialQuatBody;
    private Quaternion initialQuatMain;

    [HideInInspector]
    public float sideVelocity;

    [HideInInspector]
    public bool isActive = false;

    public float strength = 1f;

    public float speed = 0f;

    public float sensitivity = 0.8f;

    private bool clampedRight;
    private bool clampedLeft;
    /// <summary>
    /// The z limit that the target must pass, in the clamped direction, to count as sliding on the
    /// rail.
    /// </summary>
    private float clamp;

    private ParticleSystem continuesSparks;

    private Vector3 newPosition;
    /// <summary>
    /// Seconds spent pressing on a rail; only whole seconds are logged, and the fraction carries
    /// over to the next log.
    /// </summary>
    private float bumpFloatTime;
    private int fullTime;

    /// <summary>
    /// Builds toward a full second; each full second sends one RailSide mission tick and keeps the
    /// remainder.
    /// </summary>
    private float missionValueTime;

    void Awake()
    {
        CarController.OnCarCrash += OnCarCrash;
    }

    void OnCarCrash()
    {
        MERegisterEventUI.SendFailure(MEMapInfo.Mission.Complexity.Task.Id.PointsRailSide);
    }

	void Start () {

        isActive = true;
        Instance = this;

        newPosition = transform.position;

        missionValueTime = 0;

        if (frontWheels != null && frontWheels.Length > 0)
        {
            initialQuat = frontWheels[0].transform.rotation;
        }

        if (carBody) initialQuatBody = carBody.transform.localRotation;

        if (carMain) initialQuatMain = carMain.transform.rotation;

        carPlayer = PlayerCarManager.GetInstance();

        fullTime = 0;

        clampedRight = false;
        clampedLeft = false;

        // Replaces the inspector value with the saved preference, or 0.8 if none is saved.
        sensitivity = PlayerPrefs.GetFloat("controllSens", 0.8f);
	}

    public void declamp()
    {
        clampedRight = false;
        clampedLeft = false;
        // Logs rail time before the flags and mission registration are cleared.
        ResetTime();
        WheelBreaker.isActive = true;
        MEMissions.EndRegister(MEMapInfo.Mission.Complexity.Task.Id.RailSide);
        CarController.isRailSliding = false;
    }

    public void clampRight(float value)
    {
        clampedRight = true;
        clampedLeft = false;
        clamp = value;
        WheelBreaker.isActive = false;
    }

    public void clampLeft(float value)
    {
        clampedLeft = true;
        clampedRight = false;
        clamp = value;
        WheelBreaker.isActive = false;
    }

    private void LogTime()
    {
        if (DataOwnerSample.DataModel == null || DataOwnerSample.DataModel.MissionManager == null)
            return;

        if (DataOwnerSample.DataModel == null || DataOwnerSample.DataModel.RaceManager == null)
            return;

        if (DataOwnerSample.DataModel.RaceManager.CurrentRace == null)
            return;

        // Truncates, so 2.7 s logs 2 and leaves 0.7. fullTime is a running total sent as the Bump
        // event, while the race gets only this chunk.
        int inSec = (int)bumpFloatTime;
        fullTime += inSec;

        DataOwnerSample.DataModel.MissionManager.RegisterEvent(DataModel.DataSpace.MissionCategory.Bump, fullTime);
        DataOwnerSample.DataModel.RaceManager.CurrentRace.RegisterRailsTime(inSec);
    }

    private void ResetTime()
    {
        LogTime();
        bumpFloatTime = bumpFloatTime - (int)bumpFloatTime;
    }
	
	public void Update () {

        if (!isActive) return;

        float deltaTime = TimeController.deltaTime;

        if (Time.timeScale == 0) return;

        if (!target) return;

        float wantedHeight = target.position.z;
        float currentHeight = transform.position.z;

        // Right clamp case: the target is below the limit. The early return skips all follow
        // movement, so the object stays against the rail.
        if (clampedRight && wantedHeight < clamp)
        {
            bumpFloatTime += deltaTime;
            
            // True only while the target sits further in the pushing direction than the object;
            // sparks start only then.
            bool delta = wantedHeight < currentHeight;
            processSparks(wantedHeight, currentHeight, delta, carPlayer.rightMirrorObject.transform.position);

            MERegisterEventUI.UpdateTime(MEMapInfo.Mission.Complexity.Task.Id.PointsRailSide, bumpFloatTime);

            CarController.isRailSliding = true;

            missionValueTime += deltaTime;
            if (missionValueTime >= 1)
            {
                missionValueTime--;
                MEMissions.StartRegister(MEMapInfo.Mission.Complexity.Task.Id.RailSide, 1);
            }

            return;
        }


        if (clampedLeft && wantedHeight > clamp)
        {
            bumpFloatTime += deltaTime;

            bool delta = wantedHeight > currentHeight;
            processSparks(wantedHeight, currentHeight, delta, carPlayer.leftMirrorObject.transform.position);

            MERegisterEventUI.UpdateTime(MEMapInfo.Mission.Complexity.Task.Id.PointsRailSide, bumpFloatTime);

            CarController.isRailSliding = true;

            missionValueTime += deltaTime;
            if (missionValueTime >= 1)
            {
                missionValueTime--;
                MEMissions.StartRegister(MEMapInfo.Mission.Complexity.Task.Id.RailSide, 1);
            }

            return;
        }

        // Reached only when not pressing into a clamp, so any looping sparks and their sound end
        // here.
        stopSparks();

        // make a delay
        if (delayTimer > 0)
        {
            if (Mathf.Abs(wantedHeight - currentHeight) > 0.5f)
            {
                timer += deltaTime;
                if (timer < delayTimer)
                    return;
            }
            else 
            {
                timer = 0;
            }
        }

        // Example: sensitivity 0.8 gives 34, so clampStrength is 6.8 at strength 1. With deltaTime
        // 0.02, the lerp closes 13.6% of the gap this frame.
        float sensitivityMult = 10 + sensitivity * 30;
        float clampStrength = (sensitivityMult * 2f / 10f) * strength;
        currentHeight = Mathf.Lerp(currentHeight, wantedHeight, clampStrength * deltaTime);

        newPosition = transform.position;
		newPosition.x -= speed * deltaTime;
		newPosition.z = currentHeight;
        
        transform.position = newPosition;
		// The negated gap that remains after the move; it drives the wheel, body and yaw angles
		// below.
		sideVelocity = -(wantedHeight-currentHeight);
        
        foreach (GameObject wheel in frontWheels)
        {
            wheel.transform.rotation = initialQuat;
            wheel.transform.Rotate(0, Mathf.Clamp(sideVelocity * wheelRotationMultiplier, wheelClamp.x, wheelClamp.y), 0);
        }
        
        if (carBody)
        {
            carBody.transform.localRotation = initialQuatBody;
            // Dividing by 3/clampStrength is the same as multiplying by clampStrength/3. At 6.8
            // the roll is about 2.27 × sideVelocity × multiplier before clamping.
            carBody.transform.Rotate(0, 0, Mathf.Clamp(sideVelocity * bodyRotationMultiplier / (3f / clampStrength), bodyClamp.x, bodyClamp.y));
        }
        
        if (carMain)
        {
            carMain.transform.rotation = initialQuatMain;
            carMain.transform.Rotate(0, Mathf.Clamp(sideVelocity * yawRotationMultiplier / (3f / clampStrength), yawClamp.x, yawClamp.y), 0);
        }
    }

    private void processSparks (float wantedHeight, float currentHeight, bool delta, Vector3 _position)
    {

        // Straightens body and main rotation while grinding; the wheels keep their last angle.
        carBody.transform.localRotation = initialQuatBody;
        carMain.transform.rotation = initialQuatMain;

        // Only one looping effect exists at a time. It comes from the VFX pool, is placed at the
        // mirror's position and is turned -90° about y.
        if (continuesSparks == null && delta)
        {
            continuesSparks = PoolManager.Pools["VFX"].Spawn(carPlayer.LoopSparksVFX, Vector3.zero, Quaternion.identity);
            if (continuesSparks != null)
            {
                carPlayer.LoopSparksSFX.Play();

                continuesSparks.transform.position = _position;
                continuesSparks.transform.Rotate(0, -90, 0);
            }
        }
    }

    private void stopSparks()
    {
        if (carPlayer != null && carPlayer.LoopSparksSFX!=null)
        {
            carPlayer.LoopSparksSFX.Stop();
        }

        if (continuesSparks != null)
        {
            continuesSparks.Stop();
            continuesSparks = null;
        }
    }

    void OnDisable()
    {
        // Logs any pending rail time and drops the spark effect when the component is disabled.
        ResetTime();

        if (continuesSparks != null)
        {
            continuesSparks.Stop();
            continuesSparks = null;
        }
    }
}
