using UnityEngine;

/// <summary>
/// The garage car's rims.
/// </summary>
public class WheelChanger : BaseWheelChanger {
}
