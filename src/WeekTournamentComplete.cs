/*
 * On start, registers one week-tournament mission event if data exists and Facebook is logged in.
 */
using UnityEngine;

public class WeekTournamentComplete : MonoBehaviour 
{
	private void Start()
	{
		if (DataOwnerSample.DataModel == null)
		{
			return;
		}

		if (FB.IsLoggedIn == true) {
			DataOwnerSample.DataModel.MissionManager.RegisterEvent(DataModel.DataSpace.MissionCategory.WeekTour, 1);
		}
	}
}
