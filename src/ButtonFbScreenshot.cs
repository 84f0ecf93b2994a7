/*
 * Hands a button click to FacebookController's screenshot routine.
 */
using UnityEngine;

public class ButtonFbScreenshot : MonoBehaviour
{
    void OnClick () 
    {
        FacebookController.Instance.TakeScreenshot();
    }
}
