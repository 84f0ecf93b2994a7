/*
 * On enable, fills both labels from the current mission complexity, hiding the title label when
 * its title is null or empty.
 */
using System;
using UnityEngine;

public class MELoaderMission : MonoBehaviourExt
{
	public UILabel title;

	public UILabel text;

	public MELoaderMission()
	{
		return;
	}

	public void  OnEnable()
	{
		string title = MEMissions.currentComplexity.GetTitle();
		if (!String.IsNullOrEmpty(title))
		{
			this.title.enabled = true;
			this.title.text = title;
		}
		else
		{
			this.title.enabled = false;
		}
		this.text.text = MEMissions.currentComplexity.GetText();
	}

	
}
