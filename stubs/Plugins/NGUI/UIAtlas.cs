// Stand-in for NGUI's UIAtlas: the sprite sheet a UISprite names; src only holds references to it.
using UnityEngine;

public class UIAtlas : MonoBehaviour
{
}
