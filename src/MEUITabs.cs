/*
 * Selects one tab from the array, deselects the rest and saves the chosen index in PlayerPrefs
 * under the key given to Init.
 */
using UnityEngine;

public class MEUITabs : MonoBehaviourExt
{
	public MEUITab[] tabs;
	
	private MEUITab lastTab;
	private string key;
	private int index = -1;
	
	/// <summary>
	/// Returns the saved tab without selecting it, or null if nothing was saved. Init must run
	/// first so SelectTab has a key to save under.
	/// </summary>
	public MEUITab Init(string key)
	{
		this.key = key;
		int savedIndex = PlayerPrefs.GetInt(this.key, -1);
		if (savedIndex >= 0)
		{
			return tabs[savedIndex];
		}

		return null;
	}
	
	public void SelectTab(int index)
	{
		SelectTab(tabs[index]);
	}
	
	public void SelectTab(MEUITab tab)
	{
		int i = 0;
		foreach (MEUITab tabCurrent in tabs)
		{
			// A tab that is not in the array leaves every tab deselected and keeps the old index.
			if (tabCurrent == tab)
			{
				tabCurrent.Select();
				lastTab = tabCurrent;
				index = i;
				PlayerPrefs.SetInt(key, index);
			}
			else
			{
				tabCurrent.Deselect();
			}
			
			i++;
		}
	}
	
	public int GetSelectedIndex()
	{
		return index;
	}
	
	public void SelectLastTab()
	{
		if (lastTab != null)
			SelectTab(lastTab);
	}
}
