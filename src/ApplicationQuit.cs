/*
 * On click, ends the TalkingDataGA session, then quits the application.
 */
using UnityEngine;

public class ApplicationQuit : MonoBehaviour {

    void OnClick()
    {
		 TalkingDataGA.OnEnd();
        Application.Quit();
    }

}
