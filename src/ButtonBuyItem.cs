using System;
using DataModel.DataSpace;
using UnityEngine;

/// <summary>
/// A buy button of PopupBuyWindow: raises ButtonClickedEvent with its currency, after the offer
/// check when offerId is set.
/// </summary>
public class ButtonBuyItem : MonoBehaviour {

    public Currency currency;
    public UILabel pricelabel;
    public int offerId = -1;

    public event Action<Currency> ButtonClickedEvent;

    void OnClick() {
        // As OfferCheck.Check: until the offer is purchased the click shows the offer instead.
        if (offerId >= 0 && !Offers.IsPurchased(offerId)) {
            Offers.Offer offer = Offers.Find(offerId);
            if (offer == null) {
                DataOwnerSample.ShowNoConnectionPopup();
                return;
            }
            bool purchased = Offers.TryToPurchase(offer);
            DataOwnerSample.Instance.ShowOfferInfo(offer);
            if (!purchased) {
                return;
            }
        }
        if (ButtonClickedEvent != null) {
            ButtonClickedEvent(currency);
        }
    }
}
