using System;
using DataModel.DataSpace;

namespace DataModel.Implementation
{
    /// <summary>
    /// The player's rewards, and the prizes of offers and rewards taken.
    /// </summary>
    internal sealed class OfferManager : IOfferManager
    {
        public event Action<Reward[]> RewardsChangedEvent;

        public Reward[] Rewards
        {
            get { throw new NotImplementedException(); }
        }

        public void TakePrize(Offer offer, Action<OperationResult> callback)
        {
            throw new NotImplementedException();
        }

        public void TakeReward(Reward reward, Action<OperationResult> callback)
        {
            throw new NotImplementedException();
        }
    }
}
