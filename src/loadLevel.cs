using UnityEngine;

/// <summary>
/// Loads levelName once after delay seconds, then disables itself so the load is not repeated.
/// </summary>
public class loadLevel : MonoBehaviour {
	
	public string levelName;
	public float delay;
	
	private float timer;
	
	// Use this for initialization
	void Start () {
		timer = delay;
	}
	
	// Update is called once per frame
	void Update () {
		timer -= Time.deltaTime;
		
		if(timer <= 0)
		{
			load();
			enabled = false;
		}
	}
	
	void load()
	{
		// Resets the time scale first so the next level does not inherit a pause or slow motion.
		Time.timeScale = 1;
		if(!string.IsNullOrEmpty(levelName))
		{
			Application.LoadLevel(levelName);
		}
	}
}
