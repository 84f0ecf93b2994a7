/*
 * Decides whether an offer gates an action and shows or hides objects depending on whether the
 * offer exists. The instance Check returns true only when an offer is needed, is not purchased and
 * no purchase attempt succeeded, and it shows offer info or a no-connection popup on the way. Its
 * answer is cached for the rest of the frame and cleared in LateUpdate. On enable, a coroutine
 * waits for the server's offer check before toggling the objects.
 */
using UnityEngine;
using System.Collections;

public class OfferCheck : MonoBehaviour {

	public bool needOffer = false;
	public int offerIndex;
    public bool hideIfOfferDisabled = false;
    public GameObject hideObject;
    public GameObject hideObject2;

    private bool checkedCurrentFrame = false;
    private bool currentFrameAnswer = false;

	public static bool Check(GameObject obj){
		OfferCheck oc = obj.GetComponent<OfferCheck>();
		if(oc != null){
			return oc.Check ();
		}
		// A GameObject without this component gives false.
		return false;
	}

    public void OnEnable()
    {
        StartCoroutine(LookForOffers());
    }

    public void LateUpdate()
    {
        // Later calls in the same frame reuse the cached answer, so purchase attempts and popups
        // happen at most once per frame.
        checkedCurrentFrame = false;
        currentFrameAnswer = false;
    }

    public IEnumerator LookForOffers()
    {
        while(!ServerActions.ServerActions.IsOffersChecked())
        {
            yield return false;
        }
        if(hideIfOfferDisabled)
        {
            Offers.Offer offer = Offers.Find(offerIndex);

            if(offer == null)
            {
                // hideObject must be assigned when hideIfOfferDisabled is set, while hideObject2
                // is optional.
                hideObject.SetActive(false);
                if(hideObject2 != null)
                {
                    hideObject2.SetActive(false);
                }
            }
            else
            {
                hideObject.SetActive(true);
                if (hideObject2 != null)
                {
                    hideObject2.SetActive(true);
                }
            }


        }
    }

	public bool Check(){
        if(checkedCurrentFrame)
        {
            return currentFrameAnswer;
        }
        checkedCurrentFrame = true;
		if(needOffer){
			Offers.Offer offer = null;
			// An index of -1 logs an error and leaves the offer null, which leads to the
			// no-connection popup unless the index counts as purchased.
			if(offerIndex == -1){
				Debug.LogError("No offer found but needed!");
			}else{
				offer = Offers.Find(offerIndex);
			}
			if(Offers.IsPurchased(offerIndex)){
                currentFrameAnswer = false;
				return false;
			}else{
				if(offer != null){
					// A successful purchase gives false, while a failed one shows the offer info
					// and falls through to return true.
					if(Offers.TryToPurchase(offer)){
						DataOwnerSample.Instance.ShowOfferInfo(offer);

                        currentFrameAnswer = false;
						return false;
					}else{
						DataOwnerSample.Instance.ShowOfferInfo(offer);
					}
				}else{
					DataOwnerSample.ShowNoConnectionPopup();
				}
                currentFrameAnswer = true;
				return true;
			}
		}

        currentFrameAnswer = false;
        return false;
	}
}
