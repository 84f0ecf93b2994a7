/*
 * Builds the scrollable grid of car cells for the showroom or garage each time the object is
 * enabled, and picks one cell to select. Init reads the room type from CarLoader.instance. In the
 * showroom it takes every price, minus offer cars that have no current offer; in the garage it
 * takes only purchased cars' prices. It skips a fixed set of car names and creates one configured
 * CarCell per remaining entry in grid. After layout it scrolls to a car held in the garage, then
 * taps either the car MECarSale returns for a sale or the garage's current car.
 */
using System;
using System.Collections.Generic;
using DataModel;
using DataModel.DataSpace;
using UnityEngine;

public class CarGridManager : MonoBehaviour
{
	/// <summary>
	/// Set in Awake and cleared in OnDestroy, so it is null before this component wakes and after
	/// it is destroyed.
	/// </summary>
	public static CarGridManager Instance
	{
		get;
		private set;
	}

	public WUIDraggablePanel dragPanel;

	public Grid grid;

	public GameObject cell_prefab;

	/// <summary>
	/// Cars in this array are dropped from the showroom price list when Offers.GetOfferIndexByCar
	/// returns -1 for them.
	/// </summary>
	public readonly CarId[] offerCars = new CarId[] {CarId.Dolorean, CarId.Pontiac_Firebird};

	public PopupBuyWindow buyWindow;

	public PopupBuyWindow installPopup;

	public GameObject noMoneyPopup;

	/// <summary>
	/// Cells built by the last Init; each Init clears the grid and replaces this list.
	/// </summary>
	private List<CarCell> carCells;

	public void Awake()
	{
		Instance = this;
	}

	void Start () 
	{

	}

	void OnEnable()
	{
		Init();
	}

	public void ShowNoMoney()
	{
		noMoneyPopup.SetActive(true);
	}

	public void ShowNoCash (int needCash, Action onOk, Action onCancel = null)
	{
		MECashToGoldWindow.Show(needCash, onOk, onCancel);
	}

	void OnDestroy()
	{
		Instance = null;
	}

	public void Init()
	{

		// Nothing is built without a CarLoader, since the room type and the price filter both come
		// from it.
		if(CarLoader.instance == null)
			return;
		if(carCells != null)
		{
			grid.ClearGrid(true);
			carCells.Clear();
			carCells = null;
		}
		carCells = new List<CarCell>();

		ICarShop carShop = DataOwnerSample.DataModel.CarShop;
		Dictionary<CarId, DataModel.DataSpace.Price> pricelist;

		if(CarLoader.instance.TypeOfRoom == CarLoader.ShowroomType.SHOWROOM)
		{
			pricelist = carShop.CarsPriceList.GetPrices(PurchaseFilter.All);

			foreach(CarId carId in offerCars)
			{
				// An index of -1 means the car has no offer, so it gets no cell in the showroom.
				int index = Offers.GetOfferIndexByCar(carId);
				if(index == -1)
				{
					pricelist.Remove(carId);
				}
			}
		} else {
			pricelist = carShop.CarsPriceList.GetPrices(PurchaseFilter.Purchased);
		}

		CarCell carToSelect = null;

		foreach(KeyValuePair<CarId, DataModel.DataSpace.Price> pair in pricelist)
		{
			// Any car whose id text equals one of these names is skipped and gets no cell.
			if(pair.Key.ToString() == "Nissan_350Z" || 
			   pair.Key.ToString() == "Nissan_GTR" || 
			   pair.Key.ToString() == "Nissan_GTR" || 
			   pair.Key.ToString() == "Ford_Mustang" || 
			   pair.Key.ToString() == "Dodge_Viper_SRT" || 
			   pair.Key.ToString() == "Subaru_STI" || 
			   pair.Key.ToString() == "Jaguar_FType" || 
			   pair.Key.ToString() == "Dolorean" || 
			   pair.Key.ToString() == "Pontiac_Firebird" || 
			   pair.Key.ToString() == "Dodge_Challenger")
				continue;
			GameObject obj = Instantiate(cell_prefab, Vector3.zero, Quaternion.identity) as GameObject;
			obj.transform.parent = transform;
			obj.transform.localScale = Vector3.one;
			obj.transform.localPosition = Vector3.zero;
			CarCell cell = obj.GetComponent<CarCell>();

			cell.popup = buyWindow;

			cell.installPopup = installPopup;

			cell.dragContent.wdraggablePanel = dragPanel;

			CarId id = pair.Key;

			// The last cell in enumeration order whose car the garage holds becomes the scroll
			// target.
			if (DataOwnerSample.DataModel.Garage.GetCar(id) != null)
				carToSelect = cell;

			string path = CarClientOptions.GetCarIconResourcePath(id);

			if ((id == CarId.Dolorean || id == CarId.Pontiac_Firebird) && CarLoader.instance.TypeOfRoom == CarLoader.ShowroomType.SHOWROOM)
				path += "_free";

			Texture carIcon = Resources.Load(path) as Texture;
			// Each cell gets its own copy of the prefab's material, so cells do not share one
			// material object.
			cell.IconBrand.material = new Material(cell.IconBrand.material);
			cell.IconBrand.mainTexture = carIcon;
			cell.IconBrand.depth = 2;

			UILocalize localize = cell.BrandName.GetComponent<UILocalize>();
			if (localize != null)
				localize.key = id + "_short";

			cell.carId = id;

			DataModel.DataSpace.Price price = cell.GetPrice();

			// The name holds a zero-padded price. Cash 15000 gives 00015000 and gold 50 gives
			// 9900000050, so as text a gold name follows any cash name under 99000000.
			obj.name = price.Cash.HasValue ? int.Parse(price.Cash.Value.ToString()).ToString("00000000") : "99" + int.Parse(price.Gold.Value.ToString()).ToString("00000000");

			cell.Init(dragPanel);

			carCells.Add(cell);

			grid.AddGridItem(cell.transform);
		}

		grid.UpdateGrid();

		// When no listed car is in the garage, carToSelect is null here and no scroll happens.
		if (carToSelect != null)
			dragPanel.ScrollTo(carToSelect.transform, false);

		bool canSelectCurrentCar = true;
		if(CarLoader.instance.TypeOfRoom == CarLoader.ShowroomType.SHOWROOM)
		{
			// A car id other than None means a sale is being shown; that car's cell is tapped
			// instead of the current car's.
			CarId carId = MECarSale.TryToShowSale();
			if(carId != CarId.None)
			{
				canSelectCurrentCar = false;
				foreach(CarCell cell in carCells)
				{
					if(cell.carId == carId)
						cell.OnTap();
				}
			}
		}

		if(canSelectCurrentCar)
		{
			foreach(CarCell cell in carCells)
			{
				// Tapping the cell of the garage's current car selects it on screen.
				if(cell.carId == DataOwnerSample.DataModel.Garage.CurrentCar.CarId)
					cell.OnTap();		
			}
		}
	}
}
