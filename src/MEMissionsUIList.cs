/*
 * Lays out all missions of a map as a snaking path on the grid. Each item gets a connection type
 * that tells which side links to its predecessor, and a name made from its row and column. The
 * first item whose Init returns false is remembered. Sort, run once per Init, scrolls to that item
 * or resets the panel to zero.
 */
using UnityEngine;
using ME;

public class MEMissionsUIList : MonoBehaviourExt {

    public MEMissionUIItem source;
    public WUIDraggablePanel dragPanel;
    public Grid grid;
    
    private MEMissionUIItem lastItem;
    private bool sorted = false;
    
	// Sets list
	public void Init(MEMapInfo mapInfo) {
        MEMapInfo.Mission[] allData = mapInfo.missions;
        MEMissionUIItem.ConnectionType type = MEMissionUIItem.ConnectionType.None;
        var maxPerLine = this.grid.maxPerLine;
        bool secondLine = false;
        int posIndex = 0;
        int offsetPosIndex = 1;
        int offsetYIndex = 0;
        
        if (allData == null) return;
        
        for (int i = 0, count = allData.Length; i < count; ++i) {
            type = MEMissionUIItem.ConnectionType.None;
            // Every maxPerLine items a new row starts and the direction flips. With maxPerLine 3,
            // items 0–2 get columns 1, 2, 3 on row 0. Item 3 starts row 1 at column 3 linked
            // ToTopRight, items 4 and 5 move left to columns 2 and 1 linked ToLeft, and item 6
            // starts row 2 at column 1 linked ToTopLeft.
            if (i > 0 && (i % maxPerLine) == 0) {
                secondLine = !secondLine;
                offsetPosIndex = -offsetPosIndex;
                type = secondLine ? MEMissionUIItem.ConnectionType.ToTopRight : MEMissionUIItem.ConnectionType.ToTopLeft;
                offsetYIndex++;
            } else {
                posIndex += offsetPosIndex;
                type = secondLine ? MEMissionUIItem.ConnectionType.ToLeft : MEMissionUIItem.ConnectionType.ToRight;
            }
            // The first item has no predecessor to link to.
            if (i == 0) type = MEMissionUIItem.ConnectionType.None;
            
            var item = MEMissionUIItem.Instantiate<MEMissionUIItem>(this.source);
            // Zero-padding the row and column keeps the names the same length, so they compare in
            // row-then-column order.
            item.name = "Item" + offsetYIndex.ToString("00000") + "." + posIndex.ToString("00000");
            var result = item.Init(this.dragPanel, mapInfo, allData[i], type, this.grid.cellWidth, this.grid.cellHeight);
            // Only the first such item is kept, since lastItem is set only while it is still null.
            if (result == false && this.lastItem == null) {
                this.lastItem = item;
            }
            this.grid.AddGridItem(item.transform);
        }
        this.grid.UpdateGrid(false);
        // Clearing the flag lets Sort scroll again for this new layout.
        this.sorted = false;
        this.Sort();
	}

    public void Sort() {
        if (this.sorted) return;
        this.sorted = true;
        if (this.lastItem != null) {
            this.dragPanel.ScrollTo(this.lastItem.transform);
        } else {
            this.dragPanel.SetValue(Vector2.zero);
        }
    }
}
