// Stand-in for the standard assets' GrayscaleEffect image effect: holds its strength; it renders
// nothing.
using UnityEngine;

public class GrayscaleEffect : MonoBehaviour
{
	public float strength;
}
