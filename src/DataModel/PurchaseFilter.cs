/*
 * Picks the skins GetPrices keeps: all, only owned, or only unowned.
 */
namespace DataModel
{
    public enum PurchaseFilter
    {
        All,
        Purchased,
        NonPurchased,
    }
}
