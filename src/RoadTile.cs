using System;
using UnityEngine;

/// <summary>
/// Script with general road tile informaion used by traffic and road generation scripts
/// </summary>

public class RoadTile : MonoBehaviour
{
	public int typeIndex;
	public Transform startLocator;
	public Transform endLocator;
    public Type type;

    /// <summary>
    /// Explicit ints keep stored values stable if members are reordered.
    /// </summary>
    public enum Type : int
    {
        Start = 0,
        End = 1,
        Center = 2,
        One = 3
    }
}
