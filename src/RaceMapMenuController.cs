/*
 * Handles a map event by loading the scene named by the sender GameObject's RaceMapEventInfo level
 * UID.
 */
using UnityEngine;

public class RaceMapMenuController : MonoBehaviour {

    void OnMapEvent(object sender)
    {
        // Run Map Level
        Application.LoadLevel(GetLevelUID(sender));
    }

    // имя уровня (идентификатор)
    string GetLevelUID(object obj)
    {
        return (obj as GameObject).GetComponent<RaceMapEventInfo>().GetLevelUID();
    }
}
