// Stand-in for NGUI's UIPanel: groups widgets; holds its alpha and its clip rectangle
// (x, y centre and z, w size, in local units).
using UnityEngine;

public class UIPanel : MonoBehaviour
{
	public float alpha = 1f;
	public Vector4 clipRange = Vector4.zero;
}
