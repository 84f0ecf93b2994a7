/*
 * One tab of a MEUITabs group. A click asks the controller to select it, and the controller calls
 * Select on it and Deselect on the others, which swap the state objects, toggle the content and
 * message an optional receiver.
 */
using UnityEngine;

public class MEUITab : MonoBehaviourExt
{
	public MEUITabs tabsController;
	public GameObject content;
	public GameObject activeState;
	public GameObject inactiveState;
	public GameObject sendMessage;
	public string methodOnShow = "Show";
	public string methodOnHide = "Hide";

	
	public void Select() 
	{ 
		if (activeState != null) activeState.SetActive(true);
		if (inactiveState != null) inactiveState.SetActive(false);
		content.SetActive(true);
		// DontRequireReceiver keeps a receiver without the named method from raising an error.
		if (sendMessage != null) sendMessage.SendMessage(methodOnShow, SendMessageOptions.DontRequireReceiver);
	}
	
	public void Deselect() 
	{ 
		if (activeState != null) activeState.SetActive(false);
		if (inactiveState != null) inactiveState.SetActive(true);
		content.SetActive(false);
		if (sendMessage != null) sendMessage.SendMessage(methodOnHide, SendMessageOptions.DontRequireReceiver);
	}

    public void OnClick()
    {
        CheckTab();
    }

	public void CheckTab()
	{
		tabsController.SelectTab(this);
	}
}
