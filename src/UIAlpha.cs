using UnityEngine;

/// <summary>
/// One alpha for every widget below this object.
/// </summary>
public class UIAlpha : MonoBehaviour
{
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
			foreach (var widget in this.GetComponentsInChildren<UIWidget>(true))
			{
				widget.alpha = value;
			}
		}
	}
}
