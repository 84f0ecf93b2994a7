/*
 * Fills in BaseCell's hooks for one paint colorId on the garage's current car: price lookup,
 * purchased and current checks, purchase with statistics, preview and apply.
 */
using UnityEngine;
using DataModel;
using DataModel.DataSpace;

public class ColorCell : BaseCell
{
	public UIDragPanelContents dragContent;
	private MaterialManager manager;

	public ColorId colorId;

	public override void setupItemManager()
	{
		if(manager == null)
			manager = FindObjectOfType(typeof(MaterialManager)) as MaterialManager;
		manager.PlaceColor(colorId, false);
		// manager is cleared after each use, so every call searches the scene for a
		// MaterialManager again.
		manager = null;
	}

	public override PurchaseResult processPurchase(Currency currency)
	{
		ICar car = DataOwnerSample.DataModel.Garage.CurrentCar;
		PurchaseResult result = DataOwnerSample.DataModel.CarShop.Purchase(car, colorId, currency);

		// Statistics are recorded only for a successful purchase, under the currency that was
		// used.
		if(result == PurchaseResult.Success)
		{
			if(currency == Currency.Cash)
			{
				MEStatistic.Garage.BuyColorForCash(colorId);
			}
			if(currency == Currency.Gold)
			{
				MEStatistic.Garage.BuyColorForGold(colorId);
			}
		}
			
		return result;
	}

	public override bool IsPurchased()
	{
		// The color counts as purchased only if the current car's color list has an entry for it
		// marked purchased; no entry means not purchased.
		foreach (var item in DataOwnerSample.DataModel.Garage.CurrentCar.ColorsInfo) 
		{
			if (item.ColorId == colorId&&item.Purchased)
				return true;
		}
		return false;
	}

	public override void setupPopup()
	{
		processPopupWindows(IsPurchased());
	}

	public override bool isCurrentItem()
	{
		return DataOwnerSample.DataModel.Garage.CurrentCar.ColorId.Equals(colorId);
	}

	public override DataModel.DataSpace.Price getPrice()
	{
		DataModel.DataSpace.Price price;
		// The boolean result of GetPrice is not checked; the price returned is whatever the out
		// parameter holds.
		DataOwnerSample.DataModel.CarShop.ColorsPriceList.GetPrice(colorId, out price);
		return price;
	}

	public override void applyPurchasedItem()
	{
		DataOwnerSample.DataModel.Garage.CurrentCar.SetColor(colorId);
	}
}
