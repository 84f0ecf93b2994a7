/*
 * Shows a random localized tip once the tutorial is completed; otherwise the object hides itself.
 */
using UnityEngine;

public class METips : MonoBehaviourExt 
{
	public UILabel text;
	
	public void OnEnable()
	{
		int tips = 0;
		string tipsString = Localization.Localize("METipsCount").Trim();
		if (tipsString == null || tipsString == "")
			tips = 0;
		else
			int.TryParse(tipsString, out tips);
		
		if (tips > 0 && DataOwnerSample.DataModel != null && DataOwnerSample.DataModel.isTutorialCompleted == true)
		{
			// Random.Range with ints excludes its upper bound, so a count of 4 picks one of METip1
			// to METip4.
			text.text = Localization.Localize("METip" + UnityEngine.Random.Range(1, tips + 1));
			gameObject.SetActive(true);
		}
		else
		{
			gameObject.SetActive(false);
		}
		
	}

}
