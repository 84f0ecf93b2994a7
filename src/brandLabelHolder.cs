/*
 * Holds inspector references to a brand label and its logo sprite.
 */
using UnityEngine;

public class brandLabelHolder : MonoBehaviour
{
	public UILabel label;
	public UISprite logo;
}
