using UnityEngine;

/// <summary>
/// A click opens social leaderboards and logs a "leaderboards" screen hit.
/// </summary>
public class SocialStats : MonoBehaviour
{
	void OnClick() { SocialLeaderboards.ShowLeaderboards(); Analytics.gua.sendAppScreenHit("leaderboards"); }
}
