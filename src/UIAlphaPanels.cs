using UnityEngine;

/// <summary>
/// One alpha for a list of panels.
/// </summary>
public class UIAlphaPanels : MonoBehaviour
{
	public UIPanel[] panels;

	private float currentAlpha = 1f;

	public float alpha
	{
		get
		{
			return this.currentAlpha;
		}
		set
		{
			this.currentAlpha = value;
			if (this.panels == null)
			{
				return;
			}
			foreach (var panel in this.panels)
			{
				if (panel != null)
				{
					panel.alpha = value;
				}
			}
		}
	}
}
