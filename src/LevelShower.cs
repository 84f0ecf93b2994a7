/*
 * On each enable, shows the account level, or an empty label when no data model exists.
 */
using UnityEngine;
using DataModel;

public class LevelShower : MonoBehaviour
{
    [SerializeField]
	private UILabel levelShower;

	void OnEnable()
	{
		var _dataModel = DataOwnerSample.DataModel;
		levelShower.text = _dataModel != null ? _dataModel.Account.Level.ToString() : string.Empty;
	}
}
