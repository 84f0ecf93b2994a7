/*
 * Holds inspector settings for lighting a sign: a target renderer, a 200 to 300 distance band,
 * grey-to-white colors, and cached material, mover and color.
 */
using UnityEngine;

[System.Serializable]
public class SignLightController : MonoBehaviour
{
    public Renderer subject;
    public float distanceToStart = 200f;
    public float distanceToEnd = 300f;
    public Color fromColor = Color.grey;
    public Color toColor = Color.white;
    public bool isInitial = true;
    
    Material mat;
    
    public bool carSpace;
    
    private propsMover mover;
    
    private Color curColor;
}
