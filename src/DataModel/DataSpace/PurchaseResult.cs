/*
 * Byte-sized outcome returned by purchases such as IFuelCan.Refill, IMission.Purchase and
 * ISkin.PurchaseSkin.
 */
namespace DataModel.DataSpace
{
    public enum PurchaseResult : byte
    {
        Success,
        NotValid,
        AlreadyPurchased,
        FailNotEnoughGold,
        FailNotEnoughCash,
        FailNotEnoughFuel,
        FailUnavailable,
        Disconnected,
        UnknownError,
    }
}
