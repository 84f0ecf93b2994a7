/*
 * Publishes the shop window to DataOwnerSample on Awake and starts hidden, with Show and Hide
 * toggling this object.
 */
using UnityEngine;

public class ShopWindowRegister : MonoBehaviour 
{
    public MEMissionsWindow shopWindow;

	public void Awake()
	{
        DataOwnerSample.shopWindow = this.shopWindow;
		gameObject.SetActive(false);
	}

	public void HideWindowMessage()
	{
		gameObject.SetActive(false);
	}

	public void ShowWindowMessage()
	{
		gameObject.SetActive(true);
	}
}
