using System;
using DataModel.DataSpace;
using UnityEngine;

/// <summary>
/// The root map menu: picks Campaign, Free ride or the tutorial and builds one
/// MEMapsSwitchableUIItem per map of that category.
/// </summary>
public class MEMapsUITypeChoose : MonoBehaviourExt {

    /// <summary>
    /// Serialized in the MEMapInfo assets; a map may belong to both categories.
    /// </summary>
    [Flags]
    public enum Category {
        None = 0,
        Campaign = 1,
        FreeRide = 2,
        CampaignAndFreeRide = 3
    }

    public MEMapsSwitchableUIItem source;
    public Grid grid;
    public WUIDraggablePanel dragPanel;
    public GameObject typesRoot;
    public GameObject mapsRoot;

    public void ShowCampaign() {
        this.Show(Category.Campaign, StartRaceTrackOnClick.raceToStartMapId);
    }

    public void ShowFreeRide() {
        this.Show(Category.FreeRide, StartRaceTrackOnClick.raceToStartMapId);
    }

    /// <summary>
    /// The tutorial map is shown among the campaign maps, selected.
    /// </summary>
    public void ShowTutorial() {
        this.Show(Category.Campaign, MapId.Tutorial);
    }

    /// <summary>
    /// The map with selectedMapId is selected and activated; when the category has no such map,
    /// its first map is.
    /// </summary>
    private void Show(Category category, MapId selectedMapId) {

        this.typesRoot.SetActive(false);
        this.mapsRoot.SetActive(true);
        this.grid.ClearGrid(true);

        var maps = MEMissions.GetMapsInfo().GetMaps(category);
        var selectedIndex = Array.FindIndex(maps, map => map.mapId == selectedMapId);
        if (selectedIndex < 0) selectedIndex = 0;

        MEMapsSwitchableUIItem selected = null;
        for (int i = 0, count = maps.Length; i < count; ++i) {
            var item = MEMapsSwitchableUIItem.Instantiate<MEMapsSwitchableUIItem>(this.source);
            // Zero-padded names keep the grid order equal to the maps order, e.g. "Item00003".
            item.name = "Item" + i.ToString("00000");
            item.Init(category, maps[i], i == selectedIndex);
            if (i == selectedIndex) selected = item;
            this.grid.AddGridItem(item.transform);
        }
        this.grid.UpdateGrid(false);

        if (selected != null) {
            selected.Activate();
            this.dragPanel.ScrollTo(selected.transform);
        }
    }
}
