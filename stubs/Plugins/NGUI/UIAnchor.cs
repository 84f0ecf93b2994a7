// Stand-in for NGUI's UIAnchor (as the game patched it): keeps its object at a side of a widget,
// shifted by pixelsOffset local units, every frame while enabled and on Reposition().
using UnityEngine;

public class UIAnchor : MonoBehaviour
{
	public enum Side
	{
		BottomLeft,
		Left,
		TopLeft,
		Top,
		TopRight,
		Right,
		BottomRight,
		Bottom,
		Center,
	}

	public Side side = Side.Center;
	public UIWidget widgetContainer;
	public Vector2 pixelsOffset = Vector2.zero;

	void Update()
	{
		Reposition();
	}

	/// <summary>
	/// Moves the object to the chosen side of widgetContainer. Without a container there is no
	/// screen to anchor to here, so the object stays where it is.
	/// </summary>
	public void Reposition()
	{
		if (widgetContainer == null) return;

		Rect r = widgetContainer.localRect;
		Vector3 p = new Vector3(r.center.x, r.center.y, 0f);
		if (side == Side.BottomLeft || side == Side.Left || side == Side.TopLeft) p.x = r.xMin;
		else if (side == Side.BottomRight || side == Side.Right || side == Side.TopRight) p.x = r.xMax;
		if (side == Side.TopLeft || side == Side.Top || side == Side.TopRight) p.y = r.yMax;
		else if (side == Side.BottomLeft || side == Side.Bottom || side == Side.BottomRight) p.y = r.yMin;

		Transform t = transform;
		float z = t.localPosition.z;
		t.position = widgetContainer.transform.TransformPoint(p);
		Vector3 local = t.localPosition;
		local.x += pixelsOffset.x;
		local.y += pixelsOffset.y;
		local.z = z;
		t.localPosition = local;
	}
}
