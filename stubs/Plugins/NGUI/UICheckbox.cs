// Stand-in for NGUI's UICheckbox: holds whether it is checked; at Start it takes startsChecked.
using UnityEngine;

public class UICheckbox : MonoBehaviour
{
	public bool startsChecked = true;

	bool mChecked = true;

	public bool isChecked
	{
		get { return mChecked; }
		set { mChecked = value; }
	}

	void Start()
	{
		isChecked = startsChecked;
	}
}
