using System;
using System.Linq;
using DataModel.DataSpace;
using DataModel.Purchases;

namespace DataModel.Implementation
{
    /// <summary>
    /// The player's rewards, and the prizes of offers and rewards taken. The client has no source of
    /// rewards, so the list starts empty.
    /// </summary>
    internal sealed class OfferManager : IOfferManager
    {
        private readonly GameDatas _datas;

        private readonly GameSettings _settings;

        private readonly CarsCollection _cars;

        private Reward[] _rewards = new Reward[0];

        internal OfferManager(GameDatas datas, GameSettings settings, CarsCollection cars)
        {
            _datas = datas;
            _settings = settings;
            _cars = cars;
        }

        public event Action<Reward[]> RewardsChangedEvent;

        public Reward[] Rewards
        {
            get { return _rewards; }
        }

        public void TakePrize(Offer offer, Action<OperationResult> callback)
        {
            callback(Take(offer.Prize, PrizeReason.Offer));
        }

        /// <summary>
        /// A reward taken is marked Taken and leaves the list.
        /// </summary>
        public void TakeReward(Reward reward, Action<OperationResult> callback)
        {
            var result = Take(reward.Prize, PrizeReason.Reward);
            if (result == OperationResult.Success)
            {
                reward.Status = RewardStatus.Taken;
                _rewards = _rewards.Where(item => item != reward).ToArray();
                if (RewardsChangedEvent != null) RewardsChangedEvent(_rewards);
            }
            callback(result);
        }

        /// <summary>
        /// A car prize is added to GameDatas by the validator and to the garage's cars here.
        /// </summary>
        private OperationResult Take(Prize prize, PrizeReason reason)
        {
            var operation = new TakePrizeOperation { DateTime = DateTime.UtcNow, PrizeId = prize.Id, Reason = reason };
            if (PurchaseValidator.Validate(operation, prize, _datas, _settings) != PurchaseResult.Success)
                return OperationResult.NotValid;
            if (prize.Category == PrizeCategory.Car)
                _cars.AddPrizeCar((CarSpecification)prize.Params);
            return OperationResult.Success;
        }
    }
}
