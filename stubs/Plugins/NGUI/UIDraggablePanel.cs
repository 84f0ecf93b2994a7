// Stand-in for NGUI's UIDraggablePanel: a clipped panel whose content can be scrolled. Only its
// reset is called: it moves the panel so that the content's top-left corner meets the clip
// area's top-left corner, shifting the clip rectangle back by the same amount.
using UnityEngine;

public class UIDraggablePanel : MonoBehaviour
{
	public void ResetPosition()
	{
		UIPanel panel = GetComponent<UIPanel>();
		if (panel == null) return;

		Transform t = transform;
		if (t.GetComponentsInChildren<UIWidget>().Length == 0) return;
		Bounds b = NGUIMath.CalculateRelativeWidgetBounds(t);

		Vector4 clip = panel.clipRange;
		float dx = (clip.x - clip.z * 0.5f) - b.min.x;
		float dy = (clip.y + clip.w * 0.5f) - b.max.y;

		t.localPosition = t.localPosition + new Vector3(dx, dy, 0f);
		clip.x -= dx;
		clip.y -= dy;
		panel.clipRange = clip;
	}
}
