using DataModel.DataSpace;
using DataModel.Validations;

namespace DataModel.Implementation
{
    /// <summary>
    /// The offer to go on after a fatal accident, priced from the map's continuation prices.
    /// </summary>
    internal sealed class RaceContinuation : IRaceContinuation
    {
        private readonly Race _race;

        private readonly bool _special;

        private readonly Price _price;

        internal RaceContinuation(Race race, bool special, Price price)
        {
            _race = race;
            _special = special;
            _price = price;
        }

        public Price ContinuationPrice
        {
            get { return _price; }
        }

        /// <summary>
        /// Pays the price in the currency (RaceAccidentPurchase); on success the race goes on.
        /// </summary>
        public PurchaseResult PurchaseContinuation(Currency currency)
        {
            var result = _race.Validate(new RaceAccidentPurchase(_special, _price, currency));
            if (result == PurchaseResult.Success)
            {
                _race.Continue();
            }
            return result;
        }

        public void ContinueFree()
        {
            _race.Continue();
        }
    }
}
