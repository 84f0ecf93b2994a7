/*
 * Builds one row per mission of the map into the grid, then scrolls the panel to the first row not
 * yet completed, or back to the start when every row is completed.
 */
using CnControls;
using ME;
using UnityEngine;
using DataOwnerInternal;
using DataModel.DataSpace;

public class METutorialUIList : MonoBehaviour {

    public METutorialUIItem prefab;
    public WUIDraggablePanel dragPanel;
	public Grid grid;

	private METutorialUIItem lastItem;
	private bool sorted;

    public void Init(MEMapInfo mapInfo) {

        var obj = mapInfo.missions;
        if (obj == null)
            return;

        int i = 0;
        foreach (var node in obj) {

            var instance = Instantiate<METutorialUIItem>(this.prefab);
			// Names are zero-padded to five digits ("Item00000", "Item00001"), so their name order
			// matches mission order.
			instance.gameObject.name = "Item" + (i++).ToString("00000");
			var isCompleted = instance.Init(this.dragPanel, mapInfo, node);
			if (isCompleted == false && this.lastItem == null) this.lastItem = instance;
			this.grid.AddGridItem(instance.transform);

		}
		this.grid.UpdateGrid();

		// Clearing the flag lets Sort scroll again after each Init, since Sort does nothing once
		// sorted is true.
		this.sorted = false;
		this.Sort();
    }

	public void Sort(){
		
		if(this.sorted == true) return;
        this.sorted = true;
		if (this.lastItem != null) {
			this.dragPanel.ScrollTo(this.lastItem.transform, false);
		} else {
			this.dragPanel.SetValue(Vector2.zero, false);
		}

	}
	
}
