using System;
using DataModel.DataSpace;

namespace DataModel
{
    /// <summary>
    /// The player's rewards and the prizes of offers.
    /// </summary>
    public interface IOfferManager
    {
        Reward[] Rewards { get; }

        event Action<Reward[]> RewardsChangedEvent;

        void TakePrize(Offer offer, Action<OperationResult> callback);

        void TakeReward(Reward reward, Action<OperationResult> callback);
    }
}
