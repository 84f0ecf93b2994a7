/*
 * On start, if the tutorial is not completed and no popup has been shown yet, opens the tutorial
 * popup and fires the tutorial entry's click handler.
 */
using UnityEngine;

public class TutorialMenuPopup : MonoBehaviour
{
    public StartRaceTrackOnClick tutorialInfo;
    public GameObject tutorialPopup;

    // Use this for initialization
    public void Start()
    {
        if (!DataOwnerSample.DataModel.isTutorialCompleted && !DataOwnerSample.Instance.popupShown)
        {
            tutorialPopup.SetActive(true);
            tutorialInfo.OnClick();
        }
    }
}
