/*
 * On enable, shows the race manager's best result, skipping when the model or race manager is
 * null.
 */
using UnityEngine;

public class BestResultShower : MonoBehaviour {
	
	[SerializeField]
	UILabel resultShower;

	void OnEnable () {
		var model = DataOwnerSample.DataModel;
		if( model == null ) return;
		if(model.RaceManager==null)
			return;
		
		
		resultShower.text = model.RaceManager.BestResult.ToString();
	}


}
