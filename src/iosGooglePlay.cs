/*
 * Shows the Android sprite on Android and the iOS sprite on every other platform, once, on Start.
 */
using System;
using UnityEngine;

public class iosGooglePlay : MonoBehaviour
{
    [SerializeField]
    GameObject androidSprite;
    [SerializeField]
    GameObject iosSprite;

	void Start () {
        Boolean isAndroid = Application.platform == RuntimePlatform.Android ? true : false;
        androidSprite.SetActive(isAndroid);
        iosSprite.SetActive(!isAndroid);
	}
}
