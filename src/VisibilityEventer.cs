/*
 * Each frame, tells Receiver whether this object's x is left of -32.
 */
using UnityEngine;

public class VisibilityEventer : MonoBehaviour
{
    public GameObject Receiver;

	void Start () 
    {
	
	}
	
	// Update is called once per frame
	void Update () 
    {
        // A message is sent every frame, not only when the state changes.
        if (transform.position.x < -32)
        {
            Receiver.SendMessage("OnInvisible", SendMessageOptions.DontRequireReceiver);
        }
        else Receiver.SendMessage("OnVisible", SendMessageOptions.DontRequireReceiver);
	}
}
