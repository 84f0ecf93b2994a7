using DataModel.DataSpace;

namespace DataModel
{
    /// <summary>
    /// The offer to go on with a race after a fatal accident.
    /// </summary>
    public interface IRaceContinuation
    {
        Price ContinuationPrice { get; }

        PurchaseResult PurchaseContinuation(Currency currency);

        /// <summary>
        /// A free continue (a bonus life, the tutorial): the race goes on as after a paid one.
        /// </summary>
        void ContinueFree();
    }
}
