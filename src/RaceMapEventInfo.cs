/*
 * Holds an inspector-set level UID string and exposes it read-only to other scripts.
 */
using UnityEngine;

public class RaceMapEventInfo : MonoBehaviour {

    [SerializeField]
    string levelUID;

    public string GetLevelUID()
    {
        return levelUID;
    }
}
