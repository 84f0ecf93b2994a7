/*
 * On Android only, calls the static gameStart method of a Java class once at Start, passing the
 * current activity.
 */
using UnityEngine;

public class UpdateChina : MonoBehaviour
{
    public int time = 1;
// Use this for initialization
	void Start () {
        if (Application.platform == RuntimePlatform.Android)
        {
            // The using blocks release the Java references after the call.
            using (AndroidJavaClass unityPlayer = new AndroidJavaClass("com.unity3d.player.UnityPlayer")) {

                using (AndroidJavaObject obj_Activity = unityPlayer.GetStatic<AndroidJavaObject>("currentActivity")) {

                    AndroidJavaClass java_class = new AndroidJavaClass("org.renbemex.MainActivity.IFee");

                    java_class.CallStatic("gameStart", obj_Activity);

                }
            }
        }
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
