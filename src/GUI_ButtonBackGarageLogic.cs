/*
 * On click, hides the assigned panel if it is shown and reloads the garage's current car through
 * CarLoader.instance.
 */
using UnityEngine;

public class GUI_ButtonBackGarageLogic : MonoBehaviour {
	public static GUI_ButtonBackGarageLogic Instance;
	public GameObject currentPanel;
	public AnimationClip _animation;
	// Use this for initialization
	
	void Start () {
		Instance = this;
	}
	
	void OnClick ()
	{
		if (currentPanel != null && currentPanel.activeSelf)
		{
			currentPanel.SetActive(false);
			CarLoader.instance.Load(DataOwnerSample.DataModel.Garage.CurrentCar.CarId);
		}
	}
}
