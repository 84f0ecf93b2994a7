using UnityEngine;

/// <summary>
/// A click asks the assigned prize window to hand out its prize.
/// </summary>
public class TakePrizeButton : MonoBehaviour 
{
	[SerializeField] PrizeWindow window = null;
	
	void OnClick()
	{
		window.TakePrize();
	}
}
