/*
 * Each frame, turns the camera and linked object on only while no listed object is active in the
 * hierarchy.
 */
using System.Linq;
using UnityEngine;

public class UICameraWatcher : MonoBehaviour
{
    bool isEnabled;
    
    public GameObject[] gameObjects;

    public UICamera cam;

    public GameObject go;
    
    bool CheckEnabled()
    {
        // An empty array yields true.
        return !gameObjects.Any(obj => obj.activeInHierarchy);
    }
    
    void Update ()
    {
        bool newEnabled = CheckEnabled();
        if (newEnabled == isEnabled)
            return;
        
        isEnabled = newEnabled;
        cam.enabled = isEnabled;
        go.SetActive(isEnabled);
    }
}
