/*
 * On click, logs out of Facebook if logged in, clearing the user texture and name in
 * GameStateManager and the widgets.
 */
using UnityEngine;

public class FBQuit : MonoBehaviour
{
    public UITexture iconTexture;
    public UILabel nameLabel;
    
    void OnClick()
    {
        if (!FB.IsLoggedIn)
        {
            return;
        }
        FB.Logout();
        iconTexture.mainTexture = GameStateManager.UserTexture = null;
        nameLabel.text = GameStateManager.Username = null;
    }
}
