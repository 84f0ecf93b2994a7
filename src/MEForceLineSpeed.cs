/*
 * While enabled, sets the current mobs of the selected lanes to the player's speed, and on disable
 * restores each lane's own lineSpeed; lineMask[i] selects spawnPoints[i].
 */
using UnityEngine;

// ReSharper disable once CheckNamespace
public class MEForceLineSpeed : MonoBehaviour
{
    public bool[] lineMask;
    

    /// <summary>
    /// Only mobs present at this moment are changed; lineMask must not be longer than spawnPoints.
    /// </summary>
    private void OnEnable()
    {
        if (LBTrafficGenerator.Instance == null)
            return;

        for (int i = 0; i < lineMask.Length; i++)
        {
            if (lineMask[i])
            {
                foreach (var bot in LBTrafficGenerator.Instance.spawnPoints[i].spawnedMobs)
                    bot.speed = LBTrafficGenerator.Instance.playerCarSpeed;
            }
        }
    }

    private void OnDisable()
    {
        if (LBTrafficGenerator.Instance == null)
            return;

        for (int i = 0; i < lineMask.Length; i++)
        {
            if (lineMask[i])
            {
                foreach (var bot in LBTrafficGenerator.Instance.spawnPoints[i].spawnedMobs)
                    bot.speed = LBTrafficGenerator.Instance.spawnPoints[i].lineSpeed;
            }
        }
    }
}
