/*
 * Holds a ShowLoginOnLeaderboard reference set in the inspector; Start does nothing.
 */
using CodeStage.AntiCheat.ObscuredTypes;
using UnityEngine;

public class Showable : MonoBehaviour
{
    public ShowLoginOnLeaderboard showLogin;
    void Start()
    {
    
    }
}
