/*
 * Wires three buttons to social login, achievements and leaderboards, and hides the login button
 * on enable if already logged in.
 */
using UnityEngine;

public class SocialLoginButtons : MonoBehaviour 
{
    public GameObject loginButton;
    public GameObject achievementsButton;
    public GameObject leaderboardsButton;
    
    private void OnEnable()
    {
        if (SocialLeaderboards.IsLogined)
        {
            loginButton.SetActive(false);
        }
    }
    
	// Use this for initialization
	void Start ()
    {
        // Start runs once per component, so each handler is added once and each click triggers its
        // action once.
        UIEventListener.Get(loginButton).onClick += go => {
            SocialLeaderboards.ForceLogin();
        };
        
        UIEventListener.Get(achievementsButton).onClick += go => {
            SocialLeaderboards.ShowAchievements();
        };
        
        UIEventListener.Get(leaderboardsButton).onClick += go => {
            SocialLeaderboards.ShowLeaderboards();
        };
    }
}
