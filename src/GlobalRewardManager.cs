/*
 * Keeps a scene-wide copy of the offer manager's rewards. Every data model change re-reads the
 * model, subscribes to its reward changes and pushes the current rewards. UpdateRewards stores
 * them and raises RewardsUpdatedEvent.
 */
using System;
using DataModel;
using UnityEngine;

public class GlobalRewardManager : MonoBehaviour
{
	private IDataModel dataModel;

	public event Action<GlobalRewardManager> RewardsUpdatedEvent;

	public static GlobalRewardManager Instance { get; private set; }

	public Reward[] Rewards { get; private set; }

	private void Awake()
	{
		Instance = this;
		Rewards = new Reward[0];
		DataOwnerSample.DataModelChangedEvent += RefreshOffers;
	}

	private void OnDestroy()
	{
		DataOwnerSample.DataModelChangedEvent -= RefreshOffers;
	}

	private void RefreshOffers(IDataModel newDataModel)
	{
		dataModel = DataOwnerSample.DataModel;
		if (dataModel == null)
			return;

		var offerManager = dataModel.OfferManager;
		offerManager.RewardsChangedEvent += UpdateRewards;
		UpdateRewards(offerManager.Rewards);
	}

	private void UpdateRewards(Reward[] rewards)
	{
		// A null list becomes an empty array, so listeners can read Length directly.
		Rewards = rewards ?? new Reward[0];
		if (RewardsUpdatedEvent != null)
			RewardsUpdatedEvent(this);
	}
}
