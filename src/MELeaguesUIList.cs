/*
 * Builds the leagues strip once per component from a map's bot lists: one Bots entry per list plus
 * a trailing World entry, with the current league index marked active.
 */
using UnityEngine;
using ME;

public class MELeaguesUIList : MonoBehaviourExt {
	
	public MELeaguesUIItem source;
	public Grid grid;
	public UIAnchor loaderAnchor;
	
	private bool inited = false;
	
	// Sets list
	public void Init(MEMapInfo mapInfo) {
		if (this.inited) return;
		this.inited = true;
		
		this.grid.ClearGrid(true);
		var botList = mapInfo.bots.botLists;
		// With no bot lists, the whole strip is hidden.
		if (botList.Length == 0) {
			this.gameObject.SetActive(false);
			return;
		}
		MELeaguesUIItem.Type type;
		bool isActive = false;
		var currentIndex = mapInfo.bots.GetLeagueIndex();
		// The loop runs to c inclusive. With 3 bot lists, indices 0–2 are Bots entries and index 3
		// is the World entry, whose active widget becomes the loader anchor's container.
		for (int i = 0, c = botList.Length; i <= c; ++i) {
			isActive = currentIndex == i;
			type = MELeaguesUIItem.Type.Bots;
			var item = MELeaguesUIItem.Instantiate<MELeaguesUIItem>(this.source);
			if (i == c) {
				type = MELeaguesUIItem.Type.World;
				this.loaderAnchor.widgetContainer = item.worldActive.GetComponent<UIWidget>();
			}
			item.name = "Item" + i.ToString("00000");
			item.Init(isActive, type);
			this.grid.AddGridItem(item.transform);
		}
		this.grid.UpdateGrid();
	}
}
