// Stand-in for NGUI's NGUIMath: the bounds of the widgets under a transform.
using UnityEngine;

public static class NGUIMath
{
	/// <summary>
	/// Bounds of every active widget under root (root included), in root's local space. Zero
	/// bounds at the origin when there is none.
	/// </summary>
	public static Bounds CalculateRelativeWidgetBounds(Transform root)
	{
		UIWidget[] widgets = root.GetComponentsInChildren<UIWidget>();
		if (widgets.Length == 0) return new Bounds(Vector3.zero, Vector3.zero);

		Vector3 min = new Vector3(float.MaxValue, float.MaxValue, float.MaxValue);
		Vector3 max = new Vector3(float.MinValue, float.MinValue, float.MinValue);

		foreach (UIWidget w in widgets)
		{
			Rect r = w.localRect;
			Transform t = w.transform;
			Vector3[] corners =
			{
				new Vector3(r.xMin, r.yMin, 0f),
				new Vector3(r.xMin, r.yMax, 0f),
				new Vector3(r.xMax, r.yMin, 0f),
				new Vector3(r.xMax, r.yMax, 0f),
			};
			foreach (Vector3 c in corners)
			{
				Vector3 v = root.InverseTransformPoint(t.TransformPoint(c));
				min = Vector3.Min(v, min);
				max = Vector3.Max(v, max);
			}
		}

		Bounds b = new Bounds(min, Vector3.zero);
		b.Encapsulate(max);
		return b;
	}
}
