/*
 * Each frame shows one of two objects according to the Facebook login state, showing the
 * not-logged-in object until the SDK is initialized. After a frame that saw the user logged out,
 * the first frame that finds the user logged in with personalisation data ready reloads the
 * leaderboard once.
 */
using UnityEngine;

public class NotLoginedHider : MonoBehaviour
{
    public GameObject notLogined;
    public GameObject loginedIn;

    private bool wasNotLoggined = false;

    private void Update()
    {
        if (!FB.IsInitCalled)
        {
            if (notLogined != null)
                notLogined.SetActive(true);
            return;
        }

        if (FB.IsLoggedIn)
        {
            if (loginedIn != null)
                loginedIn.SetActive(true);
            if (notLogined != null)
                notLogined.SetActive(false);

            if (wasNotLoggined && FacebookController.Instance.personalisationInfo != null)
            {
                MELeaderboardController.Reload();
                wasNotLoggined = false;
            }
        }
        else
        {
            if (loginedIn != null)
                loginedIn.SetActive(false);
            if (notLogined != null)
                notLogined.SetActive(true);
            wasNotLoggined = true;
        }
    }
}
