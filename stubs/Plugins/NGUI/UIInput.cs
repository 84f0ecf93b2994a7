// Stand-in for NGUI's UIInput: a text field; it holds the text set on it.
using UnityEngine;

public class UIInput : MonoBehaviour
{
	public string text = "";
}
