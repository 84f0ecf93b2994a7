/*
 * In Awake, stores the scene's quit popup and more-games banner in WindowsStack's static fields.
 */
using UnityEngine;

public class ConnectToWindowsStack : MonoBehaviour {
    public GameObject connectGameObject;
    public GameObject bannerGameObject;

    void Awake()
    {
        WindowsStack.quitPopup = connectGameObject;
        WindowsStack.MoreGamesBannerPopup = bannerGameObject;
    }

}
