using UnityEngine;

/// <summary>
/// Shows an integer speed value as text on an NGUI label.
/// </summary>
public class MESpeedometerUIItem : MonoBehaviourExt {
    public UILabel value;
	// Use this for initialization
    public void Init(int value)
    {
        this.value.text = value.ToString();
    }
}
