/*
 * On click, calls Show on the assigned popup.
 */
using UnityEngine;

public class ShowPopupOnClick : MonoBehaviour {
    public PopupShowable popup;


    public void OnClick() {
        popup.Show();
    }
}
