/*
 * Each frame, a changed currentOffer makes the item destroy the old offer's texture and show the
 * new offer; a null offer only frees the old texture.
 */
using UnityEngine;

/// <summary>
/// Shows an offer in the "offer completed" window.
/// </summary>
public class OfferUI : MonoBehaviour {

    public Offers.Offer currentOffer;
    public OffersUIItem item;

    private Offers.Offer shownOffer;

    void Update() {
        if (currentOffer == shownOffer) {
            return;
        }
        if (shownOffer != null) {
            shownOffer.OnUIHide(item);
        }
        shownOffer = currentOffer;
        if (shownOffer != null) {
            item.SetInfo(shownOffer, Offers.Start);
        }
    }
}
