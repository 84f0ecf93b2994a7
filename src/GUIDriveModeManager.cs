/*
 * Holds the crash and pause panels and publishes itself as Instance, which is assigned in Start
 * rather than Awake.
 */
using UnityEngine;

public class GUIDriveModeManager : MonoBehaviour
{
	public GameObject CrashPanel;
	public GameObject PausePanel;
	
	public static GUIDriveModeManager Instance;

	// Use this for initialization
	void Start () {
		Instance = this;
	}
}
