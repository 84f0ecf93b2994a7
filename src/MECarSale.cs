/*
 * Offers a one-time-per-day discount on a car the player cannot yet afford. TryToShowSale runs the
 * check through the single registered instance, stores the picked car and its full and halved
 * prices in fields, and opens the window. OnOK later reads those same fields to charge the halved
 * price and award the car, and OnCancel just hides the window. UserWasToday both checks and
 * records the server date, so it limits the offer to one attempt per date.
 */
using UnityEngine;
using System.Collections.Generic;
using CodeStage.AntiCheat.ObscuredTypes;
using DataModel.DataSpace;

public class MECarSale : MonoBehaviourExt
{
	public MEMissionsWindow meWindow;
	public UILabel carTitle;
	public UITexture carIcon;
	public UILabel oldPrice;
	public UILabel newPrice;

	private CarId selectedCar = CarId.None;
	private int oldPriceValue = 0;
	private int newPriceValue = 0;

	/// <summary>
	/// Set by Awake, so TryToShowSale needs a scene instance that has already run Awake.
	/// </summary>
	private static MECarSale instance;

	public void Awake()
	{
		instance = this;
	}

	/// <summary>
	/// Returns the offered car, or CarId.None when no window was shown.
	/// </summary>
	public static CarId TryToShowSale()
	{
		return instance.TryToShowSale_INTERNAL();
	}

	private void ShowWindow()
	{
		string path = CarClientOptions.GetCarIconResourcePath(selectedCar);
		Texture tex = Resources.Load(path) as Texture;
		// Copies the material so that changing the icon texture leaves the shared material of
		// other widgets untouched.
		carIcon.material = new Material(carIcon.material);
		carIcon.mainTexture = tex;

		carTitle.text = Localization.Localize(selectedCar.ToString());
		// The format has nine digit placeholders grouped by spaces, so unused leading placeholders
		// leave spaces that Trim removes, e.g. 5000 gives "5 000".
		oldPrice.text = string.Format(Localization.Localize("CarSaleWindowOldPrice"), oldPriceValue.ToString("### ### ##0").Trim());
		newPrice.text = string.Format(Localization.Localize("CarSaleWindowNewPrice"), newPriceValue.ToString("### ### ##0").Trim());

		meWindow.ShowWindow();
	}

	private CarId TryToShowSale_INTERNAL()
	{
		// UserWasToday records today's date as soon as it returns false, so the day is used up
		// even when no car qualifies below.
		if(!UserWasToday())
		{
			ObscuredInt cash = DataOwnerSample.DataModel.Account.Cash;
			ObscuredInt gold = DataOwnerSample.DataModel.Account.Gold;
			ObscuredInt level = DataOwnerSample.DataModel.Account.Level;

			List<CarId> cars = new List<CarId>();
			Dictionary<CarId, DataModel.DataSpace.Price> list = DataOwnerSample.DataModel.CarShop.CarsPriceList.GetPrices(DataModel.PurchaseFilter.NonPurchased);
			foreach(KeyValuePair<CarId, DataModel.DataSpace.Price> pair in list)
			{
				CarId carId = pair.Key;

				// These two cars are never offered, and the same ids are rejected again after the
				// random pick.
				if(carId == CarId.Dolorean || carId == CarId.Pontiac_Firebird)
				{
					continue;
				}

				CarClass carClass = DataOwnerSample.DataModel.CarShop.GetCarClass(carId);
				if(carClass == null)
				{
					Debug.LogWarning("NO CAR CLASS FOR: " + carId);
					continue;
				}
				DataModel.DataSpace.Price priceVal = pair.Value;
				// A car qualifies only if even its halved price exceeds cash plus gold counted at
				// 100 cash each, e.g. cash 5000 and gold 20 make 7000, so a 20000 car (10000
				// halved) qualifies and a 12000 car (6000) does not.
				int curPrice = Mathf.RoundToInt((int)priceVal.Cash.Value / 2f);
				int needLevel = carClass.needLevel;
				// The player must also meet the car class level requirement.
				if(level >= needLevel && curPrice > (cash + gold*100))
				{
					cars.Add(carId);
				}
			}

			if(cars.Count == 0)
			{
				return CarId.None;
			}

			// Random.Range with int arguments excludes the upper bound, so any index from 0 to
			// Count-1 can be picked.
			CarId selectedCar = cars[Random.Range(0, cars.Count)];
			if(selectedCar != CarId.None && selectedCar != CarId.Dolorean && selectedCar != CarId.Pontiac_Firebird)
			{
				DataModel.DataSpace.Price priceBuy = null;
				DataOwnerSample.DataModel.CarShop.CarsPriceList.GetPrice(selectedCar, out priceBuy);
				int newPrice = Mathf.RoundToInt((int)priceBuy.Cash.Value / 2f);

				// Keeps the full price only for the strike-through label, while newPriceValue is
				// what OnOK charges.
				oldPriceValue = (int)priceBuy.Cash.Value;
				newPriceValue = newPrice;
				this.selectedCar = selectedCar;

				ShowWindow();
				return this.selectedCar;
			}
		}

		return CarId.None;
	}

	/// <summary>
	/// Returns true when there is no server date, which suppresses the sale, and otherwise stores
	/// the server date and returns false only the first time a new date is seen.
	/// </summary>
	private bool UserWasToday()
	{
		if(string.IsNullOrEmpty(ServerActions.ServerActions.date))
		{
			return true;
		}

		string date = CheatToolkit.GetString("MESystem.date", string.Empty);

		if(date != ServerActions.ServerActions.date)
		{
			CheatToolkit.SetString("MESystem.date", ServerActions.ServerActions.date);
			return false;
		}

		return true;
	}

	/// <summary>
	/// Only cash is checked here, not gold; on a shortfall the cash-to-gold window is asked for the
	/// difference, and its callback calls OnOK again so the purchase retries once the exchange is
	/// done.
	/// </summary>
	public void OnOK()
	{
		if(selectedCar != CarId.None)
		{
			ObscuredInt cash = DataOwnerSample.DataModel.Account.Cash;
			int priceCostValue = newPriceValue;

			if(cash < priceCostValue)
			{
				MECashToGoldWindow.Show(priceCostValue - cash, delegate {
					OnOK();
				}, null);
			}
			else
			{
				CarClass carClass = DataOwnerSample.DataModel.CarShop.GetCarClass(selectedCar);
				DataModel.ICar car = null;

				// Cash is taken before the car is awarded; the car always comes white with no
				// vinyl or disks.
				DataOwnerSample.DataModel.Account.AddCash(-priceCostValue);
				DataOwnerSample.DataModel.CarShop.AwardCar(carClass.CarId, ColorId.White, VinylId.None, DisksId.None, out car);

				// Re-taps the last clicked car cell, if any, so that it shows the new ownership.
				if(CarCell.lastClickedCell != null)
				{
					CarCell.lastClickedCell.OnTap();
				}
				
				meWindow.Hide();
			}
		}
	}

	public void OnCancel()
	{
		meWindow.Hide();
	}
}
