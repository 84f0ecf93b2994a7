/*
 * Shop cell for one vinyl of the current garage car, filling in BaseCell's hooks. It previews the
 * vinyl through the scene's MaterialManager and buys it through the car shop. It also checks,
 * prices and applies the vinyl against the current car. A successful purchase is recorded in
 * statistics under the currency used.
 */
using DataModel;
using DataModel.DataSpace;
using UnityEngine;

public class VinylCell : BaseCell {
    public UIDragPanelContents dragContent;
    private MaterialManager manager;
    public VinylId vinylId;

    public override void setupItemManager() {
        if (manager == null)
            manager = (MaterialManager)FindObjectOfType(typeof(MaterialManager));
        manager.PlaceVinyl(vinylId);
        // The reference is cleared after each use, so every preview searches the scene for the
        // MaterialManager again.
        manager = null;
    }

    public override PurchaseResult processPurchase(Currency currency) {
        ICar car = DataOwnerSample.DataModel.Garage.CurrentCar;
        PurchaseResult result = DataOwnerSample.DataModel.CarShop.Purchase(car, vinylId, currency);
        if (result == PurchaseResult.Success)
        {
            if (currency == Currency.Cash) MEStatistic.Garage.BuyVinylForCash(vinylId);
            if (currency == Currency.Gold) MEStatistic.Garage.BuyVinylForGold(vinylId);
        }
        return result;
    }

    public override bool IsPurchased() {
        // Counts as purchased only if the car's vinyl list has an entry with this id marked
        // purchased; having no entry means not purchased.
        foreach (VinylInfo vinyl in DataOwnerSample.DataModel.Garage.CurrentCar.VinylsInfo)
            if (vinyl.VinylId == vinylId && vinyl.Purchased)
                return true;
        return false;
    }

    public override void setupPopup() {
        processPopupWindows(IsPurchased());
    }

    public override bool isCurrentItem() {
        return DataOwnerSample.DataModel.Garage.CurrentCar.VinylId == vinylId;
    }

    public override Price getPrice() {
        Price price;
        DataOwnerSample.DataModel.CarShop.VinylsPriceList.GetPrice(vinylId, out price);
        return price;
    }

    public override void applyPurchasedItem() {
        DataOwnerSample.DataModel.Garage.CurrentCar.SetVinyl(vinylId);
    }
}
