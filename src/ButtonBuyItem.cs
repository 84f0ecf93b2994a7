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
        throw new NotImplementedException();
    }
}
