/*
 * Activates another GameObject whenever this component is disabled.
 */
using UnityEngine;

public class ShowOnDisable : MonoBehaviour
{
	public GameObject go;
	
	void OnDisable()
	{
		go.SetActive(true);
	}
}
