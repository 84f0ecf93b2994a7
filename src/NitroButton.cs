/*
 * Drives the nitro button. A press starts nitro through PlayerCarManager; lifting that same
 * finger, a crash or a full gauge ends it. Update moves a 0–1 timer up while active and down at
 * half that rate while idle, and publishes it in the static nitroValue. It switches to the red
 * look from 0.8 up and fills both sprites with the remainder.
 */
using UnityEngine;

// This script triggers nitro on finger press.
public class NitroButton : MonoBehaviour
{
    /// <summary>
    /// Gauge value from 0 to 1, copied from timer every frame.
    /// </summary>
    public static float nitroValue = 0f;

    public GameObject blueContainer;
    public GameObject redContainer;

    public UISprite fillSprite;
    public UISprite fillSpriteRed;

    public TBFingerDown fingerDown;

    public UISprite sprite;

    public string pressedSprite;
    public string normalSprite;

    public UISprite spriteRed;

    public string pressedSpriteRed;
    public string normalSpriteRed;

    public GameObject tutorialHighlight;

    /// <summary>
    /// Static, so every NitroButton shares it; cleared on a crash, on a full gauge, or when the
    /// tracked finger lifts.
    /// </summary>
    public static bool isActive = false;
    public static int activeIndex = 0; 

    /// <summary>
    /// Pairs EnableNitro with DisableNitro so each runs once per press.
    /// </summary>
    bool touched = false;
    int index;
    TBComponent evt;

    float timer = 0f;

    #region Mono

    public void OnEnable ()
    {
        fingerDown.OnFingerDown += OnFingerDown;

        // Finger-up events are global, so OnFingerUp filters by the finger index saved at press.
        FingerGestures.OnFingerUp += OnFingerUp;
    }
	
    public void OnDisable ()
    {
        fingerDown.OnFingerDown -= OnFingerDown;

        FingerGestures.OnFingerUp -= OnFingerUp;
    }

    public void Update ()
    {
        float delta = Mathf.Abs(TimeController.deltaTime);
        
        // The gauge fills in NitroTime + 0.2 s and drains in twice that. With NitroTime 1.8 it
        // fills in 2 s and empties in 4 s.
        float nitroTime = DataOwnerSample.DataModel.Garage.CurrentCar.Class.NitroTime + 0.2f; 

        // A crash clears isActive without calling DisableNitro, so touched stays set: the gauge
        // drains, but new presses are ignored until the finger lifts.
        isActive = isActive && !CarController.isCrashing;
        if (isActive) { 
            timer += delta / nitroTime;
            // Reaching 1 ends nitro even while the finger is still held.
            if (timer >= 1.0f) {
                timer = 1.0f;
                DisableNitro();
            }
        } else { 
            timer -= delta / (nitroTime*2f);
            if (timer <= 0.0f) {
                timer = 0.0f;
            }
        }
        
        if (timer >= 0.8f) {
            EnableRed();
        } else {
            EnableBlue();
        }

        nitroValue = timer;
        // Sprites show what is left, so a full gauge draws them empty.
        float sublimeValue = 1.0f - timer;
        
        fillSprite.fillAmount = sublimeValue;
        fillSpriteRed.fillAmount = sublimeValue;
    }
    #endregion

    #region Private Methods
    void EnableRed ()
    {
        blueContainer.SetActive(false);
        redContainer.SetActive(true);
    }
    
    void EnableBlue ()
    {
        blueContainer.SetActive(true);
        redContainer.SetActive(false);
    }

    void OnFingerDown (TBComponent evt)
    {	
        this.evt = evt;
        EnableNitro();	
    }
	
    void OnFingerUp (int index, Vector2 position, float delta)
    {
        if (this.index != index)
            return;

        DisableNitro();
    }
	
    void EnableNitro ()
    {
        if (touched) {
            return;
        }

        touched = true;

        // touched is set before this check, so if the manager refuses, later presses do nothing
        // until DisableNitro runs.
        if (PlayerCarManager.GetInstance().enableNitro()) {
            sprite.spriteName = pressedSprite;
            spriteRed.spriteName = pressedSpriteRed;
            isActive = true;
            // Without a finger event the index is -10, which no real finger index matches.
            if (evt == null) {
                index = -10;
            } else {
                index = evt.FingerIndex;
            }	
            activeIndex = index;

            if (tutorialHighlight != null) {
                tutorialHighlight.SetActive(false);
            }
        }
    }

    void DisableNitro ()
    {
        if (!touched) {
            return;
        }

        touched = false;

        sprite.spriteName = normalSprite;
        spriteRed.spriteName = normalSpriteRed;
        isActive = false;
        PlayerCarManager.GetInstance().disableNitro(true);
    }
    #endregion
}
