/*
 * Places an NGUI sprite along x by interpolating range with a 0 to 1 value; with -1..1, 0.5
 * centres it.
 */
using UnityEngine;

public class SteeringSlider : MonoBehaviour
{
    public UISprite sliderElement;

    public Vector2 range = new Vector2(-1, 1);

    public void SetValue(float newValue)
    {
        sliderElement.transform.localPosition = Vector3.right * Mathf.Lerp(range.x, range.y, newValue);
        sliderElement.MarkAsChanged();
    }
}
