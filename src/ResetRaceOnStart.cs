/*
 * Stops any race still running when this object is enabled, skipping silently if the data model or
 * race manager is not there yet.
 */
using UnityEngine;

public class ResetRaceOnStart : MonoBehaviourExt
{
    public void OnEnable()
    {
        if (DataOwnerSample.DataModel == null)
        {
            return;
        }

        if (DataOwnerSample.DataModel.RaceManager == null)
        {
            return;
        }

        if (DataOwnerSample.DataModel.RaceManager.CurrentRace != null)
        {
            DataOwnerSample.DataModel.RaceManager.CurrentRace.Stop();
        }
    }
}
