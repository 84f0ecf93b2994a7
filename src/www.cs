/*
 * Opens a fixed web page in the system browser on OnClick.
 */
using UnityEngine;

public class www : MonoBehaviour {

    void OnClick()
    {
        Application.OpenURL("http://www.play.cn/");
    }
}
