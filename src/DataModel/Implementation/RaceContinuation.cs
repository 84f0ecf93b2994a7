using System;
using DataModel.DataSpace;

namespace DataModel.Implementation
{
    /// <summary>
    /// The offer to go on after a fatal accident, priced from the map's continuation prices.
    /// </summary>
    internal sealed class RaceContinuation : IRaceContinuation
    {
        public Price ContinuationPrice
        {
            get { throw new NotImplementedException(); }
        }

        public PurchaseResult PurchaseContinuation(Currency currency)
        {
            throw new NotImplementedException();
        }
    }
}
