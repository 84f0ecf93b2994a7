/*
 * Hides a target object, fires a tap on a linked control and broadcasts OnClick, either when
 * Escape is released or when Back is called.
 */
using UnityEngine;

public class BackButton : MonoBehaviour
{
	public GameObject hideObject;
	public TBTap sendClickOnHide;
	
	void Update()
	{
		if (Input.GetKeyUp(KeyCode.Escape))
		{
			Back();
		}
	}
	
	public void Back()
	{
		if (hideObject != null)
		{
			hideObject.SetActive(false);
		}
		
		if (sendClickOnHide != null)
		{
			sendClickOnHide.RaiseTap(0, Vector2.zero, 1);
		}
		
		SendMessage("OnClick", SendMessageOptions.DontRequireReceiver);
	}
}
