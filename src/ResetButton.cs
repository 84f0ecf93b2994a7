/*
 * A click resets the whole data model held by DataOwnerSample.
 */
using UnityEngine;

public class ResetButton : MonoBehaviour 
{		
	void OnClick()
	{
		DataOwnerSample.DataModel.Reset();
	}
}
