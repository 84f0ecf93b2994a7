// Stand-in for the platform's games service (sign-in, leaderboards and achievements), as the game
// wraps it: there is no such service here, so the player stays signed out and the calls do nothing.
using System;
using UnityEngine;

/// <summary>
/// The game's wrapper of the platform's sign-in, leaderboards and achievements.
/// </summary>
public static class SocialLeaderboards {

    public static event Action<bool> LoginedEvent;

    public static bool IsLogined;

    public static void ForceLogin() {
    }

    public static void ShowAchievements() {
    }

    public static void ShowLeaderboards() {
    }

    /// <summary>
    /// The board or achievement id: the Android resource name or the iOS key.
    /// </summary>
    public static string GetID(string androidResName, string iosKey) {
        return androidResName;
    }

    public static void ReportScore(string id, long score) {
    }
}
