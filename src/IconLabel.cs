/*
 * Write-only text that also keeps the object active only while the text is neither null nor empty.
 */
using UnityEngine;

public class IconLabel : MonoBehaviour
{
    public UILabel label;

    public string Text
    {
        set
        {
            label.text = value;
            gameObject.SetActive(!string.IsNullOrEmpty(value));
        }
    }
}
