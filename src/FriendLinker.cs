/*
 * Holds UILabel references for a points value and a username; it has no behavior of its own.
 */
using UnityEngine;

public class FriendLinker : MonoBehaviour
{
    public UILabel points;
    public UILabel username;
}
