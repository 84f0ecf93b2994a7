/*
 * Forwards a click to the OfferWindow on the parent object so it completes its offer.
 */
using UnityEngine;

public class CompleteOfferButton : MonoBehaviour
{
	private void OnClick()
	{
		transform.parent.GetComponent<OfferWindow>().CompleteOffer();
	}
}
