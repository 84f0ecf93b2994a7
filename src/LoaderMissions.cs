/*
 * At start, shows go only when the data model and mission manager exist and the tutorial is done.
 */
using UnityEngine;

public class LoaderMissions : MonoBehaviour
{

	public GameObject go;
	
	// Use this for initialization
	void Start ()
	{
		if(DataOwnerSample.DataModel != null && 
			DataOwnerSample.DataModel.MissionManager != null && 
			DataOwnerSample.DataModel.isTutorialCompleted)
		{
			go.SetActive(true);
		}
		else
		{
			go.SetActive(false);
		}
	}
	
}
