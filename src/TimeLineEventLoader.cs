/*
 * On start, spawns the assigned event line prefab at the origin and makes it a child of this
 * object.
 */
using UnityEngine;




public class TimeLineEventLoader : MonoBehaviour
{

    public GameObject eventLine_prefab;

    void Start()
    {
        // Without a prefab it only logs an error, so nothing is spawned.
        if (eventLine_prefab == null)
        {
            Debug.LogError(this + " TimeLineEventLoader has not been ssigned!"); return;
        }

        var eventLine = Instantiate(eventLine_prefab, Vector3.zero, Quaternion.identity) as GameObject;
        eventLine.transform.parent = transform;
    }

    void Update()
    {

    }
}
