using System;
using UnityEngine;

/// <summary>
/// The game's wrapper of the platform's sign-in, leaderboards and achievements.
/// </summary>
public static class SocialLeaderboards {

    public static event Action<bool> LoginedEvent;

    public static bool IsLogined;

    public static void ForceLogin() {
        throw new NotImplementedException();
    }

    public static void ShowAchievements() {
        throw new NotImplementedException();
    }

    public static void ShowLeaderboards() {
        throw new NotImplementedException();
    }

    /// <summary>
    /// The board or achievement id: the Android resource name or the iOS key.
    /// </summary>
    public static string GetID(string androidResName, string iosKey) {
        throw new NotImplementedException();
    }

    public static void ReportScore(string id, long score) {
        throw new NotImplementedException();
    }
}
