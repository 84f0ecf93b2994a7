/*
 * Offer window holding condition and button labels. Its init, completion and result callbacks have
 * no effect.
 */
using DataModel;
using DataModel.DataSpace;
using UnityEngine;

public class OfferWindow : MonoBehaviour
{
	[SerializeField]
	private UILabel conditionLabel;
	[SerializeField]
	private UILabel buttonLabel;

	public void Init(Offer offer)
	{
	}

	public void CompleteOffer()
	{
	}

	private void DebugConfirmedOffer(OperationResult operationResult)
	{
	}

	private void CompletedEvent(OperationResult operationResult)
	{
		if (operationResult != OperationResult.Success)
			return;
	}
}
