using UnityEngine;

/// <summary>
/// A click forces a social login through SocialLeaderboards.ForceLogin.
/// </summary>
public class SocialLogin : MonoBehaviour
{
    void OnClick() { SocialLeaderboards.ForceLogin(); }
}
