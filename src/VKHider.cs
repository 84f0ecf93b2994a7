/*
 * Holds a Grid reference; enabling it takes no action.
 */
using UnityEngine;

public class VKHider : MonoBehaviour
{
	public Grid grid;
	
	void OnEnable()
	{
	}	
}
