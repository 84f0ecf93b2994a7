/*
 * Removes its own game object on wake unless the current mission is not a training run and its
 * easy task id matches desiredTaskID.
 */
using UnityEngine;

public class MEMatchTutorialID : MonoBehaviour
{
    public MEMapInfo.Mission.Complexity.Task.Id desiredTaskID;

    void Awake()
    {
        if (MEMissions.type == MEMissions.Type.Train || MEMissions.currentMission.easy.task.id != desiredTaskID)
        {
            StopAllCoroutines();
            DestroyImmediate(gameObject);
        }
    }
}
