/*
 * On start, destroys every object tagged ShouldResetOnSync, creates a fresh copy of
 * DataModelPrefab, then after 0.3 seconds loads the previous scene stored in WindowsStack.
 */
using UnityEngine;
using System.Collections;

public class Synchronizer: MonoBehaviour {


   
	public static  string LastLoadedScene;
	public GameObject DataModelPrefab;

	void Start () {
        GameObject[] undestroyables = GameObject.FindGameObjectsWithTag("ShouldResetOnSync");
        foreach (var undestroyable in undestroyables)
        {
            Object.DestroyImmediate( undestroyable );
        }
		Object.Instantiate(DataModelPrefab, Vector3.zero, Quaternion.identity);
		
		StartCoroutine(WaitAndReturn());


	}

    private IEnumerator WaitAndReturn()
    {
		yield return new WaitForSeconds(0.3f);
        Application.LoadLevel(WindowsStack.PreviousScene);
        
    }
}
