/*
 * Picks a quality level by measuring frame rate, and reapplies a stored choice on later runs. When
 * either PlayerPrefs value is missing, it hides scene objects and starts the FPS coroutine at
 * index 0. While the average rate stays below 25, the coroutine steps to the next index. Applying
 * a Quality sets the shader on each preset's materials, copies its effect flags into static fields
 * and raises the static OnChanged event, which the FPSQuality*Changer components handle.
 * GetPreset, SetQuality, GetQuality and GetRecommendedQuality read the static instance, so they
 * depend on Start having run in play mode.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;

[ExecuteInEditMode]
public class FPSQualityChecker : MonoBehaviourExt
{
    /// <summary>
    /// Groups materials under a Key so one quality level can change all their shaders together.
    /// </summary>
    [Serializable]
    public class Preset
    {
        public enum Key
        {
            Roads,
            MyCarBody,
            MyCarGlass,
            OtherGlasses,
            OtherBody,
            Ground,
            GlobalMap,
        }

        public Key key;
        public Material[] materials;
    }

    [Serializable]
    public class Quality
    {
        /// <summary>
        /// Maps a preset key to a shader name; Apply uses shaderRef, which FindShader fills by
        /// looking up that name.
        /// </summary>
        [Serializable]
        public class PresetChanger
        {
            public FPSQualityChecker.Preset.Key key;
            public string shader;
            public Shader shaderRef;

            public void FindShader()
            {
                this.shaderRef = Shader.Find(this.shader);
            }

            public void Apply()
            {
                // GetPreset goes through the static instance; a key with no matching preset leaves
                // the materials untouched.
                var preset = FPSQualityChecker.GetPreset(this.key);
                if (preset == null)
                    return;
                foreach (var material in preset.materials)
                {
                    if (material != null)
                        material.shader = this.shaderRef;
                }
            }
        }

        /// <summary>
        /// Apply copies these flags into the matching static fields, and the changer components act
        /// on them.
        /// </summary>
        public bool realTimeLight;
        public bool projectorLight;
        public bool weatherEffectsHigh;
        public bool weatherEffectsLow;
        public bool policeEffectsHigh;
        public bool specEffectsHigh;
        public bool specEffectsMedium;
        public bool specEffectsLow;

        public PresetChanger[] presets;

        public void FindShaders()
        {
            foreach (var preset in this.presets)
            {
                preset.FindShader();
            }
        }

        public void Apply()
        {
            foreach (var preset in this.presets)
            {
                preset.Apply();
            }
        
            FPSQualityChecker.realTimeLight = this.realTimeLight;
            FPSQualityChecker.projectorLight = this.projectorLight;
            FPSQualityChecker.weatherEffectsHigh = this.weatherEffectsHigh;
            FPSQualityChecker.weatherEffectsLow = this.weatherEffectsLow;
            FPSQualityChecker.policeEffectsHigh = this.policeEffectsHigh;
            FPSQualityChecker.specEffectsHigh = this.specEffectsHigh;
            FPSQualityChecker.specEffectsMedium = this.specEffectsMedium;
            FPSQualityChecker.specEffectsLow = this.specEffectsLow;
            // Subscribers are notified only after every preset shader and every flag for this
            // level has been set.
            if (FPSQualityChecker.OnChanged != null)
                FPSQualityChecker.OnChanged();
        }
    }

    public Preset[] presets;
    /// <summary>
    /// Raised by Quality.Apply on each level change; the changer components subscribe in OnEnable
    /// and unsubscribe in OnDisable.
    /// </summary>
    public static System.Action OnChanged = null;

    [ContextMenu("Find Shaders")]
    public void FindShaders()
    {
        foreach (var quality in this.qualities)
        {
            quality.FindShaders();
        }
    }

    /// <summary>
    /// Deactivated while the test runs and reactivated by EndTest.
    /// </summary>
    public GameObject[] currentSceneDisable;

    public static bool realTimeLight = false;
    public static bool projectorLight = false;
    /// <summary>
    /// When true, Update stops sampling and the FPS coroutine finishes on its next pass.
    /// </summary>
    public static bool qualityFound = false;
    public static bool weatherEffectsHigh;
    public static bool weatherEffectsLow;
    public static bool policeEffectsHigh;
    public static bool specEffectsHigh;
    public static bool specEffectsMedium;
    public static bool specEffectsLow;

    public GameObject showOnStartTest;
    public GameObject showOnComplete;
    /// <summary>
    /// frequency is the number of seconds between samples; checkTimeInSeconds is how long must pass
    /// before a level is judged.
    /// </summary>
    public float frequency = 0.2f;
    public float checkTimeInSeconds = 10f;
    private float currentTime;
    /// <summary>
    /// accum sums per-frame rates and frames counts them; the FPS coroutine resets both after each
    /// sample.
    /// </summary>
    private float accum = 0f;
    private int frames = 0;
    private float fps;
    /// <summary>
    /// A larger index is a lower level, because SetLowerQuality moves forward through the array.
    /// </summary>
    int currentQualityIndex;
    /// <summary>
    /// Holds -1 when no recommendation is stored.
    /// </summary>
    int qualityRecommended;
    float avg;
    float avgFps;
    int avgFrames;

    public Quality[] qualities;

    /// <summary>
    /// Assigned in Start, and every static accessor below depends on it.
    /// </summary>
    static FPSQualityChecker instance;

    /// <summary>
    /// When set, OnEnable rebuilds each quality's presets array, but only if its length differs
    /// from presets; the shader names come from the first material of each preset.
    /// </summary>
    public bool rebuild = false;

    public void Awake()
    {
        // Keeps this object across scene loads, so the static instance and the running test
        // survive a scene change.
        DontDestroyOnLoad(this);
    }

    public void OnEnable()
    {
        if (!this.rebuild)
            return;
        foreach (Quality mode in this.qualities)
        {
            if (mode.presets.Length != this.presets.Length)
            {
                mode.presets = new Quality.PresetChanger[this.presets.Length];
                for (int i = 0; i < mode.presets.Length; ++i)
                {
                    mode.presets[i] = new Quality.PresetChanger();
                    mode.presets[i].key = this.presets[i].key;
                    // This needs at least one material in each preset; any existing changers are
                    // replaced.
                    mode.presets[i].shader = this.presets[i].materials[0].shader.name;
                }
            }
        }
    }
    
    public static Preset GetPreset(Preset.Key key)
    {
        foreach (Preset p in instance.presets)
        {
            if (p.key == key) return p;
        }
        return null;
    }

    public void Start()
    {
        // ExecuteInEditMode also runs Start in the editor; this guard keeps the test and
        // PlayerPrefs writes to play mode.
        if (Application.isPlaying == false) return;

        instance = this;
        qualityFound = false;
        int foundQuality = PlayerPrefs.GetInt("QualityCheckerValue", -1);
        qualityRecommended = PlayerPrefs.GetInt("QualityCheckerValueRecommended", -1);
        // The test is skipped only when both values are stored; a stored level without a
        // recommendation still triggers a new test.
        if (foundQuality >= 0 && qualityRecommended >= 0)
        {
            currentQualityIndex = foundQuality;
            SetFound();
        }
        else
        {
            StartTest();
        }
    }

    public void Update()
    {
        if (qualityFound) return;
        currentTime += Time.deltaTime;
        // Dividing timeScale by deltaTime gives one frame's rate; for example, a deltaTime of 0.02
        // at timeScale 1 adds 50.
        accum += Time.timeScale / Time.deltaTime;
        ++frames;    
    }

    IEnumerator FPS()
    {
        avgFps = 0;
        // On a fresh test currentQualityIndex is 0, so the test begins at the first level.
        qualities[currentQualityIndex].Apply();
        while (true)
        {
            if (qualityFound)
            {
                SetFound(true);
                yield break;
            }
            
            if (frames > 0)
            {
                fps = accum / frames;
                avgFps += fps;
                ++avgFrames;
                // Every three samples give one average; for example, samples of 20, 24 and 28
                // average 24, which is under 25.
                if (avgFrames > 2)
                {
                    avg = avgFps / avgFrames;
                    avgFps = 0f;
                    avgFrames = 0;
                    // Only an average taken after checkTimeInSeconds on the current level decides;
                    // resetting currentTime gives the next level a full period.
                    if (currentTime >= checkTimeInSeconds)
                    {
                        if (avg < 25f)
                        {
                            // NEXT
                            SetLowerQuality();
                        }
                        else
                        {
                            // On its next pass the loop calls SetFound(true), which stores this
                            // level as the recommendation.
                            qualityFound = true;
                        }
                        currentTime = 0f;
                    }
                }
            }
            // These reset on every pass, so each sample covers only the frames since the last one.
            accum = 0f;
            frames = 0;
        
            yield return new WaitForSeconds(frequency);
        }
    }

    public void SetLowerQuality()
    {
        ++currentQualityIndex;
        // With no lower level left, the last index is kept. EndTest then sets qualityFound, so the
        // coroutine still calls SetFound(true) and stores the recommendation.
        if (currentQualityIndex >= qualities.Length)
        {
            currentQualityIndex = qualities.Length - 1;
            SetFound();
        }
        else
        {
            qualities[currentQualityIndex].Apply();
        }
    }
    
    public void StartTest()
    {
        // Every entry, and showOnStartTest, must be assigned.
        foreach (GameObject obj in currentSceneDisable)
        {
            obj.SetActive(false);
        }
        showOnStartTest.SetActive(true);
        StartCoroutine(FPS());
    }

    public void EndTest()
    {
        foreach (GameObject obj in currentSceneDisable)
        {
            obj.SetActive(true);
        }
        // This also stops the sampling in Update.
        qualityFound = true;
        showOnStartTest.SetActive(false);
        showOnComplete.SetActive(true);
    }

    /// <summary>
    /// With tested true, the measured level becomes the recommendation. Otherwise an index of 0 is
    /// raised to 1 only once per bundle version. In both cases the level is then applied, saved and
    /// the test ended.
    /// </summary>
    void SetFound(bool tested = false)
    {
        if (tested == true)
        {
            qualityRecommended = currentQualityIndex;
            if (qualityRecommended == 0) qualityRecommended = 1; // let him play with effects if on same device with changed resolution (installing new full version over demo)
            // The saved recommendation is this adjusted index, so a result of 0 is stored as 1.
            if (currentQualityIndex == 0) currentQualityIndex = 1;
            PlayerPrefs.SetInt("QualityCheckerValueRecommended", currentQualityIndex);
        }
        else
        {
            // The flag is keyed by bundle version, so on later launches of the same version a
            // stored 0 is kept.
            var qualityVersion = PlayerPrefs.GetInt("QualityVersionCheck" + CurrentBundle.version, 0);
            if (qualityVersion == 0)
            {
                if (qualityRecommended == 0) qualityRecommended = 1; // let him play with effects if on same device with changed resolution (installing new full version over demo)
                if (currentQualityIndex == 0) currentQualityIndex = 1;
                PlayerPrefs.SetInt("QualityVersionCheck" + CurrentBundle.version, 1);
            }
        }
        SetQuality(currentQualityIndex);
        EndTest();
    }

    public static void SetQuality(int quality)
    {
        // An out-of-range index is ignored, and the current level stays as it is.
        if (quality >= instance.qualities.Length || quality < 0) return;
        instance.currentQualityIndex = quality;
        instance.qualities[instance.currentQualityIndex].Apply();
        // Saving this value lets Start skip the test on the next launch.
        PlayerPrefs.SetInt("QualityCheckerValue", instance.currentQualityIndex);
    }

    public static int GetRecommendedQuality()
    {
        // Returns -1 until a recommendation is stored or the test sets one.
        return instance.qualityRecommended;
    }

    public static int GetQuality()
    {
        return instance.currentQualityIndex;
    }
    
}
