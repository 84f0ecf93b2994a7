using UnityEngine;

/// <summary>
/// Shows an offer in the "offer completed" window.
/// </summary>
public class OfferUI : MonoBehaviour {

    public Offers.Offer currentOffer;
}
