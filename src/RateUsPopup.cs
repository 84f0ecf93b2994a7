using System;
using UnityEngine;

/// <summary>
/// Rate-us popup: opens the market for a high rating, the support mail for a low one.
/// </summary>
public class RateUsPopup : MonoBehaviour {

    public void SetValue(int stars) {
        throw new NotImplementedException();
    }
}
