/*
 * Swaps which of two objects is visible: SetActive shows highlight and hides main, SetInactive
 * does the reverse.
 */
using UnityEngine;

public class LifesItem : MonoBehaviourExt
{
	public GameObject main;

	public GameObject highlight;

	public LifesItem()
	{
		return;
	}

	public void  SetActive()
	{
		main.SetActive(false);
		highlight.SetActive(true);
	}

	public void  SetInactive()
	{
		main.SetActive(true);
		highlight.SetActive(false);
	}

	
}
