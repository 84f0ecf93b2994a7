// Stand-in for NGUI's UIImageButton: on press it shows pressedSprite on its target sprite, on
// release normalSprite.
using UnityEngine;

public class UIImageButton : MonoBehaviour
{
	public UISprite target;
	public string normalSprite;
	public string pressedSprite;

	public void OnPress(bool pressed)
	{
		if (enabled && target != null)
		{
			target.spriteName = pressed ? pressedSprite : normalSprite;
		}
	}
}
