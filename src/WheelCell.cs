/*
 * Shop cell for one rim set of the current garage car, filling in BaseCell's hooks. It previews
 * rims through a WheelChanger and buys them through the car shop. It also checks, prices and
 * applies the rims against the current car. A successful purchase is recorded in statistics under
 * the currency used.
 */
using DataModel;
using DataModel.DataSpace;
using UnityEngine;

public class WheelCell : BaseCell
{
    public UIDragPanelContents dragContent;

    public WheelChanger manager;

    public DisksId diskId;

    public override void setupItemManager()
    {
        if (manager == null)
            manager = (WheelChanger)FindObjectOfType(typeof(WheelChanger));
        manager.placeRims(diskId);
        manager = null;
    }

    public override PurchaseResult processPurchase(Currency currency)
    {
        ICar car = DataOwnerSample.DataModel.Garage.CurrentCar;

        PurchaseResult result = DataOwnerSample.DataModel.CarShop.Purchase(car, diskId, currency);
        if (result == PurchaseResult.Success)
        {
            if (currency == Currency.Cash) MEStatistic.Garage.BuyRimForCash(diskId);
            if (currency == Currency.Gold) MEStatistic.Garage.BuyRimForGold(diskId);
        }
        return result;
	}

    public override bool IsPurchased()
    {
        // Only an entry with this disk id that is marked purchased counts; having no entry means
        // not purchased.
        foreach (DisksInfo disk in DataOwnerSample.DataModel.Garage.CurrentCar.DisksInfo)
            if (disk.DisksId == diskId && disk.Purchased)
                return true;
        return false;
    }

    public override void setupPopup()
	{
        processPopupWindows(IsPurchased());
	}

	public override bool isCurrentItem ()
	{
        return DataOwnerSample.DataModel.Garage.CurrentCar.DisksId == diskId;
	}

    public override Price getPrice() {
        Price price;
        DataOwnerSample.DataModel.CarShop.DisksPriceList.GetPrice(diskId, out price);
        return price;
    }

    public override void applyPurchasedItem()
    {
        DataOwnerSample.DataModel.Garage.CurrentCar.SetDisks(diskId);
    }
}
