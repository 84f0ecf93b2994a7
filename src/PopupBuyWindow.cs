/*
 * On every Init, resets the buy popup to its content view with the locked and bought views hidden,
 * and passes offerId (default -1) to the free button. Only the first Init records the local
 * positions of the cash and gold buttons, as guarded by the init flag.
 */
using UnityEngine;
using DataModel.DataSpace;

public class PopupBuyWindow : MonoBehaviour
{
    public GameObject content;
    public GameObject locked;
    public GameObject bought;
    public UILabel lockedLevel;
    public UILabel boughtLabel;
    public UILabel brandLabel;

    public ButtonBuyItem cashButton;
    public ButtonBuyItem freeButton;
    public ButtonBuyItem goldButton;
    public ButtonBuyItem unlockNowButton;

    public UILabel orLabel;
    public UILabel buyLabel;
    public UISprite backPlane;

    [HideInInspector]
    public Vector3 initialCashButton;
    [HideInInspector]
    public Vector3 initialGoldButton;

    public bool init = false;

    public void Init(CarClass carClass, int offerId = -1)
    {
        locked.SetActive(false);
        content.SetActive(true);
        bought.SetActive(false);
        freeButton.offerId = offerId;
        if (init) {
            return;
        }

        // Captured once, so later Inits keep the first positions even if the buttons have moved
        // since.
        init = true;
        initialCashButton = cashButton.transform.localPosition;
        initialGoldButton = goldButton.transform.localPosition;
    }
}
