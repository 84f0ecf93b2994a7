using UnityEngine;

/// <summary>
/// Receives the click message, but its handler is empty, so clicks change nothing.
/// </summary>
public class WeekTournamentTakePrize : MonoBehaviour 
{
	void OnClick()
	{
	}
}
