/*
 * Builds the skills window by creating one MESkillsUIItem from a template for each skill in
 * MESkills, laying them out in a grid inside a draggable panel. uiItems is created in OnEnable, so
 * ShowWindow and UpdateProgress depend on the component having been enabled.
 */
using UnityEngine;
using System.Collections.Generic;

public class MESkillsUIList : MonoBehaviourExt
{
	public WUIDraggablePanel dragPanel;
	public Grid grid;
	public MESkillsUIItem source;

	private List<MESkillsUIItem> uiItems;

	public void OnEnable()
	{
		if(uiItems == null)
		{
			uiItems = new List<MESkillsUIItem>();
		}
	}

	public void ShowWindow()
	{
		ClearItems();
		GenerateItems();
	}

	public void UpdateProgress()
	{
		foreach(MESkillsUIItem item in uiItems)
		{
			item.UpdateProgress();
		}
	}

	private void ClearItems()
	{
		grid.ClearGrid(true);
		uiItems.Clear();
	}

	private void GenerateItems()
	{
		MESkillsInfo.SkillItem[] skills = MESkills.GetItems();

		int i = 0;
		foreach(MESkillsInfo.SkillItem info in skills)
		{
			MESkillsUIItem item = MonoBehaviourExt.Instantiate<MESkillsUIItem>(source);
			// Names are numbered with five digits from 1, e.g. Item00001.
			item.gameObject.name = "Item" + (++i).ToString("00000");
			item.SetParent(grid.transform, ParentType.Local);

			item.Init(this, dragPanel, info);
			
			grid.AddGridItem(item.transform);
			uiItems.Add(item);
		}
		
		grid.UpdateGrid();
		
		// After the grid is laid out the panel content is updated and scrolled back to its origin.
		dragPanel.UpdateContent();
		dragPanel.SetValue(Vector2.zero, false, null);
	}
}
