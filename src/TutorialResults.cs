/*
 * After a race on the tutorial map, sets the startup flag for METutorialForceScreen if the
 * tutorial is unfinished, hides ifNoTutorial and loads the Loading scene after about a second. On
 * other maps it shows ifNoTutorial and clears the flag.
 */
using System.Collections;
using System.Collections.Generic;
using DataModel.DataSpace;
using UnityEngine;

public class TutorialResults : MonoBehaviour
{
    public GameObject ifNoTutorial;
    public string raceMapMenuScene = "RaceMapMenu";

    public IEnumerator Start()
    {
        if (MEMissions.mapInfo.mapId == MapId.Tutorial)
        {
            if (!DataOwnerSample.DataModel.isTutorialCompleted)
            {
                PlayerPrefs.SetInt("Tutorial.ShowTutorialSelectAtStartup", 1);    
            }
            ifNoTutorial.SetActive(false);
            // Yields one frame before the one-second wait.
            yield return false;
            yield return new WaitForSeconds(1f);
            LoaderVFX.delay = 0;
            // Stores raceMapMenuScene in LoaderVFX.SceneToLoad with no delay, then loads the
            // Loading scene.
            LoaderVFX.SceneToLoad = raceMapMenuScene;
            Application.LoadLevel("Loading");   
        }
        else
        {
            ifNoTutorial.SetActive(true);
            PlayerPrefs.SetInt("Tutorial.ShowTutorialSelectAtStartup", 0);
        }
    }
}
