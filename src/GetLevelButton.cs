/*
 * On click, refreshes the mission manager of the shared data model.
 */
using UnityEngine;
using DataModel;

public class GetLevelButton : MonoBehaviour {

		void OnClick()
	{
        IDataModel model = DataOwnerSample.DataModel;
		model.MissionManager.Refresh();
    }
}
