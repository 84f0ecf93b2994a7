/*
 * Survives scene loads and quits the application when ctexit is called.
 */
using UnityEngine;

public class exitct : MonoBehaviour {
	public exitct(){
	}
	
	void Start () {
		DontDestroyOnLoad(transform.gameObject);
	}
	
	/// <summary>
	/// Argument aa is ignored.
	/// </summary>
	public void ctexit (string aa)
	{
		Application.Quit();
	}
	
	void Update () {
	
	}
	
}
