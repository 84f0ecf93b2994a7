/*
 * Base for popups opened by ShowPopupOnClick; Show and Hide do nothing unless overridden.
 */
using UnityEngine;

public class PopupShowable : MonoBehaviour {
    public virtual void Show() {

    }

    public virtual void Hide() {

    }
}
