// Stand-in for NGUI's UIDragPanelContents (as the game patched it): put on an item inside a
// scrolled list, it passes the press, drag and scroll it receives on to the game's
// WUIDraggablePanel.
using UnityEngine;

public class UIDragPanelContents : MonoBehaviour
{
	public WUIDraggablePanel wdraggablePanel;

	void OnPress(bool pressed)
	{
		if (enabled && wdraggablePanel != null) wdraggablePanel.Press(pressed);
	}

	void OnDrag(Vector2 delta)
	{
		if (enabled && wdraggablePanel != null) wdraggablePanel.Drag(delta);
	}

	void OnScroll(float delta)
	{
		if (enabled && wdraggablePanel != null) wdraggablePanel.Scroll(delta);
	}
}
