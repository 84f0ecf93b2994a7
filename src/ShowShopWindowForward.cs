/*
 * Acts as a one-shot trigger: each time it is enabled it registers an optional statistic, opens
 * the shop popup, shows a no-money message with a gold icon, and deactivates itself.
 */
using UnityEngine;

public class ShowShopWindowForward : MonoBehaviourExt
{
	public MEStatisticRegisterScreen registerEvent;

	public void OnEnable()
	{
		if(registerEvent != null)
		{
			registerEvent.Register();
		}

		DataOwnerSample.ShowShopPopup(null);

        MENewItemUnlockedWindow.ShowText(Localization.Localize("NoMoneyCaption"), 
            Localization.Localize("NoMoneyText"), "gg_icon_gold_big", null);

		// Deactivating right away lets the next SetActive(true) fire the sequence again.
		gameObject.SetActive(false);
	}
}
