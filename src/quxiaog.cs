/*
 * Hides the assigned object when this object gets an OnClick message.
 */
using UnityEngine;

public class quxiaog : MonoBehaviour {
    public GameObject aa;
    void OnClick()
    {
        aa.SetActive(false);
    }
}
