using UnityEngine;

/// <summary>
/// A click opens social achievements and logs an "Achievements" screen hit.
/// </summary>
public class SocialAchievements : MonoBehaviour
{
    void OnClick() { SocialLeaderboards.ShowAchievements(); Analytics.gua.sendAppScreenHit("Achievements"); }
}
