/*
 * Builds the color grid for the current car and keeps it in step with car changes. OnEnable
 * subscribes to the current car's CarChangedEvent and the garage's CurrentCarChangedEvent, then
 * runs Init. The first Init creates one ColorCell per distinct ColorId. Later Init calls only
 * reset scrolling and, in the garage, refresh purchase states and retap the current color.
 * OnCarChanged keeps the per-car subscription on whichever car is current. In the garage it also
 * clears inited so the next Init rebuilds, and it recolors the name labels to mark the car's
 * color.
 */
using System.Collections.Generic;
using UnityEngine;
using DataModel;
using DataModel.DataSpace;
using Common.GoogleAnalytics;
using System.Linq;

public class ColorGridManager : MonoBehaviour 
{
	public WUIDraggablePanel dragPanel;

	public Grid grid;

	public GameObject cell_prefab;

	private MaterialManager manager;

	public PopupBuyWindow popup;

	public PopupBuyWindow installPopup;

	private List<ColorCell> colorCells;

	/// <summary>
	/// True once the grid is built; while it is set, Init only refreshes the existing cells.
	/// </summary>
	private bool inited = false;

	/// <summary>
	/// The car whose CarChangedEvent this object listens to, kept so it can be unsubscribed when
	/// the current car changes or on disable.
	/// </summary>
	ICar subscribedCar;

	void OnEnable()
	{
		// This subscribes to the current car's own change event; OnCarChanged moves it to a new current car.
		subscribedCar = DataOwnerSample.DataModel.Garage.CurrentCar;
		subscribedCar.CarChangedEvent += OnCarChanged;
		DataOwnerSample.DataModel.Garage.CurrentCarChangedEvent += OnCarChanged;
		Init();
    }

    private void OnDisable()
    {
		if (DataOwnerSample.Instance == null || DataOwnerSample.DataModel == null || DataOwnerSample.DataModel.Garage == null)
            return;

		if (subscribedCar != null) subscribedCar.CarChangedEvent -= OnCarChanged;
		subscribedCar = null;
		DataOwnerSample.DataModel.Garage.CurrentCarChangedEvent -= OnCarChanged;
    }

	public void Init()
	{
		if (inited) 
		{
			dragPanel.SetValue (Vector2.zero, false, null);

			if (CarLoader.instance.TypeOfRoom == CarLoader.ShowroomType.GARAGE) 
			{
				foreach (var cell in colorCells) 
				{
					cell.UpdatePurchaseState ();
					if (cell.colorId == DataOwnerSample.DataModel.Garage.CurrentCar.ColorId)
						cell.OnTap (null);
				}
			}
			return;
		}

		inited = true;

		// Reached after OnCarChanged cleared inited; the old cells are removed before the rebuild.
		if(colorCells != null)
		{
			grid.ClearGrid(true);
			colorCells.Clear();
			colorCells = null;
		}
		colorCells = new List<ColorCell>();
		// When disabled, the list stays empty but inited is already true, so later Init calls only
		// refresh.
		if(!enabled) return;

		if(manager == null)
			manager = FindObjectOfType(typeof(MaterialManager)) as MaterialManager;

		BaseCell cellToSelect = null;

		// Distinct removes repeated values that enum members sharing one number would give, so
		// each color value gets one cell.
		foreach(ColorId id in System.Enum.GetValues(typeof(ColorId)).Cast<ColorId>().Distinct())
		{
			GameObject obj = Instantiate(cell_prefab, Vector3.zero, Quaternion.identity) as GameObject;
			obj.transform.parent = transform;
			obj.transform.localScale = Vector3.one;
			obj.transform.localPosition = Vector3.zero;
			ColorCell cell = obj.GetComponent<ColorCell>();
			cell.colorId = id;

			if(cell.isCurrentItem())
				cellToSelect = cell;

			cell.dragContent.wdraggablePanel = dragPanel;

			DataModel.DataSpace.Price price = cell.getPrice();

			// Uses the same price-text name as car cells: cash padded to eight digits, gold
			// prefixed with 99.
			obj.name = price.Cash.HasValue ? int.Parse(price.Cash.Value.ToString()).ToString("00000000") : "99" + int.Parse(price.Gold.Value.ToString()).ToString("00000000");
			
			UILocalize localize = cell.brandName.GetComponent<UILocalize>();
			if (localize != null) 
				localize.key = id.ToString() + "_BrandName";

			Texture icon = Resources.Load("GUI/Textures/Colors/" + id.ToString().ToLower()) as Texture;
			cell.icon.material = new Material(cell.icon.material);
			cell.icon.mainTexture = icon;

			// A light blue name marks the car's current color; OnCarChanged uses the same color.
			if(DataOwnerSample.DataModel.Garage.CurrentCar.ColorId == id)
				cell.brandName.color = new Color(0.5f, 0.84375f, 1f, 1f);

			cell.popup = popup;

			cell.installPopup = installPopup;

			cell.Init(dragPanel);

			colorCells.Add(cell);

			grid.AddGridItem(cell.transform);
		}

		grid.UpdateGrid();

		dragPanel.ScrollTo(cellToSelect.transform, false);
	}

	public void OnCarChanged(ICar car)
	{
		ICar current = DataOwnerSample.DataModel.Garage.CurrentCar;
		// Moves the per-car subscription to the new current car; while subscribedCar is null, as
		// after OnDisable, nothing is moved.
		if (subscribedCar != null && current != subscribedCar)
		{
			subscribedCar.CarChangedEvent -= OnCarChanged;
			subscribedCar = current;
			subscribedCar.CarChangedEvent += OnCarChanged;
		}

		if (CarLoader.instance.TypeOfRoom != CarLoader.ShowroomType.GARAGE)
			return;

		// Forces the next Init to rebuild the grid instead of only refreshing it.
		inited = false;

		var color = car.ColorId;
		foreach (var cell in colorCells) 
		{
			cell.brandName.color = new Color(1, 1, 1, 1);	
			if(color == cell.colorId)
				cell.brandName.color = new Color(0.5f, 0.84375f, 1f, 1f); 		
		}

	}
}
