/*
 * Waits frame by frame until the data model exists, then hides this object if the Facebook award
 * is already completed.
 */
using UnityEngine;
using System.Collections;

public class FacebookGotAward : MonoBehaviour
{
    public IEnumerator Start()
    {
        while (DataOwnerSample.DataModel == null) yield return false;
        if (DataOwnerSample.DataModel.isFacebookAwardCompleted)
        {
            this.gameObject.SetActive(false);
        }
    }
}
