/*
 * Ties the window's lifetime to WindowsStack. Enabling pushes it unless addToStackOnEnable is off,
 * and always sends a popup-screen analytics event with the object name. Disabling or destroying
 * pops the stack only when this window is the active one.
 */
using UnityEngine;

public class PopupModalWindow : MonoBehaviour {
    public bool addToStackOnEnable = true;
    public bool removeFromStackOnDisable = true;

    void OnEnable() {
        if (addToStackOnEnable) {
            WindowsStack.PushWindow(gameObject, false);
        }
        Analytics.Instance.SendPopupScreen(gameObject.name);
    }

    void OnDisable() {
        if (!removeFromStackOnDisable) {
            return;
        }

        var activeWindow = WindowsStack.GetActiveWindow();
        if (activeWindow == gameObject) {
          WindowsStack.PopWindow(false);  
        }
    }

    public virtual void Hide() {
        gameObject.SetActive(false);
    }
    
    void OnDestroy() {
        // Disabling pops already, so a destroy pops only if the object is still active and on top.
        if (gameObject.activeSelf && WindowsStack.GetActiveWindow() == gameObject) {
            WindowsStack.PopWindow(false);
        }
    }
}
