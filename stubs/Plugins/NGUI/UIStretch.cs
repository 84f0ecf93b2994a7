// Stand-in for NGUI's UIStretch (as the game patched it, with several containers): scales its
// object every frame to cover the bounds of all of widgetContainers.
using UnityEngine;

public class UIStretch : MonoBehaviour
{
	public UIWidget[] widgetContainers;

	void Update()
	{
		if (widgetContainers == null || widgetContainers.Length == 0) return;

		Transform t = transform;
		Transform parent = t.parent;
		bool any = false;
		Vector3 min = Vector3.zero;
		Vector3 max = Vector3.zero;

		foreach (UIWidget w in widgetContainers)
		{
			if (w == null) continue;
			Rect r = w.localRect;
			Vector3 a = w.transform.TransformPoint(new Vector3(r.xMin, r.yMin, 0f));
			Vector3 b = w.transform.TransformPoint(new Vector3(r.xMax, r.yMax, 0f));
			if (parent != null)
			{
				a = parent.InverseTransformPoint(a);
				b = parent.InverseTransformPoint(b);
			}
			Vector3 lo = Vector3.Min(a, b);
			Vector3 hi = Vector3.Max(a, b);
			if (!any)
			{
				min = lo;
				max = hi;
				any = true;
			}
			else
			{
				min = Vector3.Min(min, lo);
				max = Vector3.Max(max, hi);
			}
		}
		if (!any) return;

		Vector3 scale = t.localScale;
		scale.x = max.x - min.x;
		scale.y = max.y - min.y;
		t.localScale = scale;
	}
}
