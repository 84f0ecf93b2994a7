// Stand-in for NGUI's UIWidget: the base of the drawn UI elements. It holds colour, depth and
// pivot; its size is the transform's scale times relativeSize, placed around the pivot.
using UnityEngine;

public abstract class UIWidget : MonoBehaviour
{
	public enum Pivot
	{
		TopLeft,
		Top,
		TopRight,
		Left,
		Center,
		Right,
		BottomLeft,
		Bottom,
		BottomRight,
	}

	Color mColor = Color.white;
	Pivot mPivot = Pivot.Center;
	int mDepth = 0;

	public Color color
	{
		get { return mColor; }
		set { mColor = value; }
	}

	public float alpha
	{
		get { return mColor.a; }
		set { Color c = mColor; c.a = value; mColor = c; }
	}

	public Pivot pivot
	{
		get { return mPivot; }
		set { mPivot = value; }
	}

	public int depth
	{
		get { return mDepth; }
		set { mDepth = value; }
	}

	/// <summary>
	/// Size in units of the transform's scale: 1x1 for sprites and textures.
	/// </summary>
	public virtual Vector2 relativeSize { get { return Vector2.one; } }

	/// <summary>
	/// Where the pivot sits inside the widget: x 0 left, 0.5 centre, 1 right; y 0 top, 0.5
	/// centre, 1 bottom.
	/// </summary>
	public Vector2 pivotOffset
	{
		get
		{
			Vector2 v = Vector2.zero;
			if (mPivot == Pivot.Top || mPivot == Pivot.Center || mPivot == Pivot.Bottom) v.x = 0.5f;
			else if (mPivot == Pivot.TopRight || mPivot == Pivot.Right || mPivot == Pivot.BottomRight) v.x = 1f;
			if (mPivot == Pivot.Left || mPivot == Pivot.Center || mPivot == Pivot.Right) v.y = 0.5f;
			else if (mPivot == Pivot.BottomLeft || mPivot == Pivot.Bottom || mPivot == Pivot.BottomRight) v.y = 1f;
			return v;
		}
	}

	/// <summary>
	/// The widget's rectangle in its own local space (before the transform's scale): x and y are
	/// the bottom-left corner.
	/// </summary>
	public Rect localRect
	{
		get
		{
			Vector2 size = relativeSize;
			Vector2 po = pivotOffset;
			float xMin = -po.x * size.x;
			float yMax = po.y * size.y;
			return new Rect(xMin, yMax - size.y, size.x, size.y);
		}
	}

	/// <summary>
	/// Nothing is drawn in this stand-in, so there is no geometry to rebuild.
	/// </summary>
	public virtual void MarkAsChanged() { }
}
