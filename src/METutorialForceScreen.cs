/*
 * Reads the Tutorial.ShowTutorialSelectAtStartup flag that TutorialResults sets. If it is 1,
 * completes the tutorial map, clears the flag and shows the tutorial chooser if the tutorial is
 * still not marked completed.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class METutorialForceScreen : MonoBehaviour
{
    public MEMapsUITypeChoose typeChoose;

    IEnumerator Start()
    {
        yield return new WaitForSeconds(1);
        var shouldForce = PlayerPrefs.GetInt("Tutorial.ShowTutorialSelectAtStartup", 0) == 1;
        if (shouldForce)
        {
            
            // An extra three-second wait, four seconds after start in total.
            yield return new WaitForSeconds(3);
            METutorialHelper.CompleteTutorial(MEMissions.mapInfo);
            PlayerPrefs.SetInt("Tutorial.ShowTutorialSelectAtStartup", 0);
            if (!DataOwnerSample.DataModel.isTutorialCompleted)
            {
                typeChoose.ShowTutorial();
            }
        }
    }
}
