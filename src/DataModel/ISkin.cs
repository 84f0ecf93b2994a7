using System;
using DataModel.DataSpace;

namespace DataModel
{
    /// <summary>
    /// The garage skin: the current one, the owned ones and their prices.
    /// </summary>
    public interface ISkin
    {
        SkinId Current { get; set; }

        ISkinsPriceList PriceList { get; }

        event Action<SkinId> SkinChangedEvent;

        SkinId[] GetSkins(bool purchased);

        PurchaseResult PurchaseSkin(SkinId skinId);
    }
}
