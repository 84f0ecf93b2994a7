/*
 * Start only reads DataOwnerSample.DataModel and returns when it is null. Nothing else happens in
 * either case.
 */
using DataModel;
using UnityEngine;

public class UpdateSocialLeaderboards : MonoBehaviour
{
	public UpdateSocialLeaderboards()
	{
	}

	private void Start()
	{
		IDataModel dataModel = DataOwnerSample.DataModel;
		if (dataModel == null)
		{
			return;
		}
	}
}
