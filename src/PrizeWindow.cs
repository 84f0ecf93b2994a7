/*
 * Shows a prize and lets the player claim it. Init takes either an offer or a reward, remembers
 * that one and clears the other, then fills the widgets for the prize and activates the window.
 * TakePrize sends the remembered source to the offer manager with
 * OfferSubscriber.TakePrizeCompleted as the callback.
 */
using DataModel;
using DataModel.DataSpace;
using UnityEngine;


public class PrizeWindow : MonoBehaviour
{
	private Offer offer;

    private Reward reward;

	[SerializeField]
	private IconLabel goldLabel;
	[SerializeField]
	private IconLabel cashLabel;
	[SerializeField]
	private GameObject fuelLabel;
	[SerializeField]
	private UILabel itemLabel;

	public void Init(Offer offer)
	{
        this.offer = offer;
        reward = null;
		Init(offer.Prize);
	}

    public void Init(Reward reward)
    {
        this.reward = reward;
        offer = null;
        Init(reward.Prize);
    }

	/// <summary>
	/// Shows the label only when the prize has this category, writing Params as an integer amount.
	/// For example, a Cash prize shows the cash label and hides the gold one.
	/// </summary>
	private void SetValue(Prize prize, PrizeCategory category, IconLabel label)
	{
		bool active = prize.Category == category;
		if (active)
			label.Text = ((int)prize.Params).ToString();
		label.gameObject.SetActive(active);
	}

	private void Init(Prize prize)
	{
		SetValue(prize, PrizeCategory.Cash, cashLabel);
		SetValue(prize, PrizeCategory.Gold, goldLabel);
		fuelLabel.SetActive(prize.Category == PrizeCategory.Fuel);

		switch (prize.Category)
		{
			case PrizeCategory.Car:
				// Params holds a CarSpecification for cars and a byte vinyl id for vinyls, and
				// each id's name is used as the localization key.
				var car = (CarSpecification)prize.Params;
				itemLabel.text = Localization.Localize(car.CarId.ToString());
				break;
			case PrizeCategory.Vinyl:
				var vinyl = (VinylId)((byte) prize.Params);
				itemLabel.text = Localization.Localize(vinyl.ToString());
				break;
		}
		itemLabel.gameObject.SetActive(prize.Category == PrizeCategory.Car || prize.Category == PrizeCategory.Vinyl);

		gameObject.SetActive(true);
	}

	public void TakePrize()
	{
		if (offer != null)
        {
            DataOwnerSample.DataModel.OfferManager.TakePrize(offer, OfferSubscriber.TakePrizeCompleted);
        }

        if (reward != null)
        {
            DataOwnerSample.DataModel.OfferManager.TakeReward(reward, OfferSubscriber.TakePrizeCompleted);
        }
	}
}
