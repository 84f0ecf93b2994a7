using UnityEngine;

/// <summary>
/// A temporary behaviour that a traffic car may carry; LBMobBehaviour.Init removes it.
/// </summary>
public class counterTurnJump : MonoBehaviour
{
}
