/*
 * Moves a pooled prop forward at the traffic speed, plays a pass-by sound once, and returns it to
 * the pool after a set distance.
 */
using UnityEngine;
using System.Collections.Generic;
using PathologicalGames;

public class propsMover : MonoBehaviour {

    /// <summary>
    /// Filled with this object's direct children in Start, replacing any list set in the inspector.
    /// </summary>
    public List<GameObject> children;
	
	[HideInInspector]
	public float distance;
	/// <summary>
	/// Makes the pass-by sound play once per trip; Init clears it again.
	/// </summary>
	private bool soundEvent;

    public SoundEffectsManager.SoundType passBySound = SoundEffectsManager.SoundType.PassBy;
    public float despawnDistance = 500f;
    public float soundEventDistance = 350f;

    /// <summary>
    /// Static, so it pauses every prop at once; the shaker sets it back to true when it wakes.
    /// </summary>
    public static bool canMove = true;

    void Start () {
        children = new List<GameObject>();
        if (transform.childCount > 0)
            for (int i = 0; i < transform.childCount; i++) {
                children.Add(transform.GetChild(i).gameObject);
            }
        Init();        
	}

    /// <summary>
    /// Also reached through SendMessage before despawn, so a pooled prop starts its next trip with
    /// the flag cleared and its children reset.
    /// </summary>
    public void Init() {
        soundEvent = false;
        foreach (var c in children) {
            c.SendMessage("Init", SendMessageOptions.DontRequireReceiver);
        }
    }
	
	// Update is called once per frame
	void Update () {
        if (!canMove)
            return;
        float deltaSpeed;

        if (LBTrafficGenerator.Instance == null)
        {
            // Without a traffic generator the speed is 150 units a second, so with the defaults
            // the sound plays after about 2.3 seconds and despawn follows after about 3.3.
            deltaSpeed = 150 * Time.deltaTime;
        }
        else
        {
            deltaSpeed = LBTrafficGenerator.Instance.currentCarSpeed * Time.deltaTime;
        }

		distance += deltaSpeed;
		transform.position += transform.forward * deltaSpeed;

		if (distance > soundEventDistance && !soundEvent) {
			soundEvent = true;
			SoundEffectsManager.PlaySound (passBySound, transform.position);	
		}

        // A despawnDistance of zero or less turns off despawning, and the prop keeps moving.
        if ((despawnDistance > 0.0f) && (distance > despawnDistance)) {
            distance = 0;
            SendMessage("Init", SendMessageOptions.DontRequireReceiver);
            PoolManager.Pools["Propses"].Despawn(transform);
        }
    }    
}
