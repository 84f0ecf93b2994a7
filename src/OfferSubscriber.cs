/*
 * Opens the prize window for the first pending reward. Start subscribes to the global reward
 * manager and checks at once. Updates are skipped while a prize is being taken, when the list is
 * empty, or while the window is open.
 */
using DataModel;
using DataModel.DataSpace;
using UnityEngine;

public class OfferSubscriber : MonoBehaviour
{
	/// <summary>
	/// Static, so every subscriber shares one guard. Only a successful TakePrizeCompleted clears
	/// it, and that call also refreshes the last clicked car cell's popup.
	/// </summary>
	private static bool isGettingPrize = false;

	private GlobalRewardManager rewardManager;
	public PrizeWindow prizeWindow;

	public static void TakePrizeCompleted(OperationResult operationResult)
	{
		if (operationResult == OperationResult.Success)
		{
			isGettingPrize = false;
			if (CarCell.lastClickedCell != null)
				CarCell.lastClickedCell.SetupPopup();
		}
	}

	public void Start()
	{
		rewardManager = GlobalRewardManager.Instance;
		rewardManager.RewardsUpdatedEvent += OnRewardsUpdatedEvent;

		OnRewardsUpdatedEvent(rewardManager);
	}

	private void OnRewardsUpdatedEvent(GlobalRewardManager rewardManager)
	{
		var rewards = rewardManager.Rewards;

		if (rewards == null || isGettingPrize || rewards.Length == 0 || prizeWindow.gameObject.activeInHierarchy)
			return;

		isGettingPrize = true;
		prizeWindow.Init(rewards[0]);
	}

	public void OnDestroy()
	{
		if (rewardManager != null)
			rewardManager.RewardsUpdatedEvent -= OnRewardsUpdatedEvent;
	}
}
