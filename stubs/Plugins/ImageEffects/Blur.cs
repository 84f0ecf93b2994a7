// Stand-in for the standard assets' Blur image effect: holds its blur size; it renders nothing.
using UnityEngine;

public class Blur : MonoBehaviour
{
	public float blurSize;
}
