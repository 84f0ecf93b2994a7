/*
 * Highlights the selected tab: setting Index tweens the label at that index to enabledColor and
 * every other label to disabledColor over duration seconds.
 */
using System;
using UnityEngine;

public class TopsCheckbox : MonoBehaviour
{
	public Color disabledColor;

	public Color enabledColor;

	public float duration = 0.2f;

	[SerializeField]
	private UILabel[] labels;

	private int index;

	public int Index
	{
		get
		{
			return this.index;
		}
		set
		{
			// Setting the value Index already has returns here without starting any tweens.
			if (this.index == value)
			{
				return;
			}
			this.index = value;
			for (int i = 0; i < (int)this.labels.Length; i++)
			{
				UILabel uILabel = this.labels[i];
				// An index outside the labels array leaves every label tweening to disabledColor.
				TweenColor.Begin(uILabel.gameObject, this.duration, (i == this.index ? this.enabledColor : this.disabledColor));
			}
		}
	}

	public TopsCheckbox()
	{
	}

	public void SetLastIndex()
	{
		this.Index = this.index;
	}
}
