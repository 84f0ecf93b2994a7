/*
 * Builds a scrollable grid of WheelCell items, one per distinct DisksId value, when Init runs with
 * inited false. While inited is true, Init only resets the scroll and refreshes the cells. It
 * listens both to the garage's current-car change and to the current car's own change event, and
 * moves the second subscription to whichever car is current. In the garage, a car change recolours
 * brand names to mark the installed rims and clears inited, so the next enable rebuilds the grid.
 */
using System.Collections.Generic;
using System;
using DataModel;
using DataModel.DataSpace;
using UnityEngine;
using System.Linq;


public class WheelGridManager : MonoBehaviour
{
    public WUIDraggablePanel dragPanel;
    public Grid grid;
    public GameObject cell_prefab;
    public PopupBuyWindow popup;
    public PopupBuyWindow installPopup;

    List<WheelCell> Cells;

    bool inited;

    /// <summary>
    /// Car whose CarChangedEvent holds OnCarChanged, kept so the handler is later removed from that
    /// same car.
    /// </summary>
    ICar subscribedCar;

    void OnEnable () {
        // Requires the garage to have a current car, because it is dereferenced here directly.
        subscribedCar = DataOwnerSample.DataModel.Garage.CurrentCar;
        subscribedCar.CarChangedEvent += OnCarChanged;
        DataOwnerSample.DataModel.Garage.CurrentCarChangedEvent += OnCarChanged;
        Init();
	}

    void OnDisable ()
    {
        // There is nothing to unsubscribe from once the data model or garage is gone.
        if (DataOwnerSample.Instance == null || DataOwnerSample.DataModel == null || DataOwnerSample.DataModel.Garage == null) return;

        if (subscribedCar != null) subscribedCar.CarChangedEvent -= OnCarChanged;
        subscribedCar = null;
        DataOwnerSample.DataModel.Garage.CurrentCarChangedEvent -= OnCarChanged;
    }

    public void Init()
    {
		// Grid already built: scroll to the top and, in the garage, refresh purchase states and
		// re-tap the cell of the installed rims.
		if(inited)
		{
			dragPanel.SetValue(Vector2.zero, false);
			if(CarLoader.instance.TypeOfRoom == CarLoader.ShowroomType.GARAGE)
			{
				foreach(WheelCell cell in Cells)
				{
					cell.UpdatePurchaseState();
					if(cell.diskId == DataOwnerSample.DataModel.Garage.CurrentCar.DisksId)
							cell.OnTap(null);
				}
			}
			return;
		}
		inited = true;
        // Rebuild path: earlier cells are cleared from the grid before a fresh list is made.
        if (Cells != null)
        {
            grid.ClearGrid();
            Cells.Clear();
            Cells = null;
        }
        Cells = new List<WheelCell>();


        // If the component is disabled, the list stays empty while inited is true, so later Init
        // calls refresh no cells.
        if (!enabled)
            return;

        Transform currentOne = null;
	
        // Distinct keeps one cell per numeric DisksId value, even when several enum names share
        // that value.
        foreach (DisksId id in System.Enum.GetValues(typeof(DisksId)).Cast<DisksId>().Distinct())
        {
            Texture texture = Resources.Load(CarClientOptions.GetDiskIconResourcePath(id)) as Texture;
            GameObject go = Instantiate(cell_prefab, Vector3.zero, Quaternion.identity) as GameObject;
            go.transform.parent = transform;
            go.transform.localScale = Vector3.one;
            go.transform.localPosition = Vector3.zero;

            WheelCell cell = go.GetComponent<WheelCell>();

            cell.diskId = id;
            if (cell.isCurrentItem()) currentOne = cell.transform;

            cell.dragContent.wdraggablePanel = dragPanel;

            // Names encode an order as text: the default rims are "0", and cash prices are padded
            // to ten digits (800 becomes 0000000800). Gold prices get a "99" prefix (40 becomes
            // 990000000040), which places them after every cash price.
            Price price = cell.getPrice();
            if (cell.diskId == default(DisksId))
                go.name = "0";
            else if (price.Cash != null)
                go.name = int.Parse(price.Cash.ToString()).ToString("0000000000");
            else
                go.name = "99" + int.Parse(price.Gold.ToString()).ToString("0000000000");

            // The icon material is copied before its texture is set, so the texture applies to
            // this cell only.
            cell.icon.material = new Material(cell.icon.material);
            cell.icon.mainTexture = texture;

            cell.backround.gameObject.SetActive(false);

            // White unless these are the installed rims, which get the highlight colour also used
            // by OnCarChanged.
            cell.brandName.color = new Color(1, 1, 1, 1);
            if (DataOwnerSample.DataModel.Garage.CurrentCar.DisksId == id)
                cell.brandName.color = new Color(0.5f, 0.84375f, 1, 1);


            cell.popup = popup;
            cell.installPopup = installPopup;

            UILocalize localize = cell.brandName.GetComponent<UILocalize>();
            if (localize != null)
                localize.key = id.ToString() + "_BrandName";

            cell.Init(dragPanel);
            Cells.Add(cell);
            grid.AddGridItem(cell.transform);

        }
        grid.UpdateGrid();
        // Scrolls to the installed rims' cell; currentOne stays null if no cell matched.
        dragPanel.ScrollTo(currentOne, false);
    }

    public void OnCarChanged(ICar car)
    {
        ICar current = DataOwnerSample.DataModel.Garage.CurrentCar;
        // Moves the CarChangedEvent subscription to the newly current car.
        if (subscribedCar != null && current != subscribedCar)
        {
            subscribedCar.CarChangedEvent -= OnCarChanged;
            subscribedCar = current;
            subscribedCar.CarChangedEvent += OnCarChanged;
        }

        // Outside the garage, only the subscription is updated.
        if (CarLoader.instance.TypeOfRoom != CarLoader.ShowroomType.GARAGE) return;
        // Makes the next Init rebuild the grid instead of only refreshing it.
        inited = false;

        DisksId id = car.DisksId;
        // Resets every brand name to white, then highlights the cell matching the car passed in.
        foreach (WheelCell cell in Cells)
        {
            cell.brandName.color = new Color(1, 1, 1, 1);
            if (id == cell.diskId)
                cell.brandName.color = new Color(0.5f, 0.84375f, 1, 1);
        }
    }
}
