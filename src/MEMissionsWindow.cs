/*
 * Slides a window between its start position and a target position with a bounce tween, and keeps
 * a static queue of windows waiting to open. ShowWindow marks the window shown, notifies listeners
 * and message receivers, and pushes it onto WindowsStack when the slide-in ends. HideWindow pops
 * the stack. Hide, also run from OnDisable, runs the close callbacks, slides the window back and
 * opens the first queued window.
 */
using UnityEngine;
using ME;
using System.Collections.Generic;

public class MEMissionsWindow : MonoBehaviourExt {

    public class WindowInfo {
        public MEMissionsWindow window;
        public System.Action onClose;
    }

    /// <summary>
    /// Shared by all windows; Hide takes entries from the front, so windows open in the order they
    /// were queued.
    /// </summary>
    private static List<WindowInfo> waitNext = new List<WindowInfo>();

	public ME.Tweener tweener;
	public float duration = 1f;
	public Vector3 targetPosition = Vector3.zero;
	/// <summary>
	/// Added to targetPosition unless noScreenOffset is set; with the defaults the window stops at
	/// (0, 60, 0).
	/// </summary>
	public Vector3 targetScreenOffset = new Vector3(0f, 60f, 0f);
	public bool noScreenOffset;
    public bool backButtonOnly = true;
    public MEStatisticRegisterScreen registerEvent;
	
	private System.Action onClose;
	
	public static System.Action onShow;
	public static System.Action onHide;
	
	private Vector3 startPosition;
	private bool shown;
	
	public void Awake() {
		// Captured before any tween moves the window, so it is the place the window slides back
		// to.
		startPosition = transform.localPosition;
		shown = false;
	}
	
	public void OnDisable() {
		Hide();
	}
	
    public void ShowWindow() {
        this.ShowWindow(null);
    }
    
	public void ShowWindow(System.Action onClose) {
		// Repeat calls while shown are ignored, and the stored onClose is not replaced.
		if (shown == true) return;
		shown = true;
        if (this.registerEvent != null) {
            this.registerEvent.Register();
        }
		gameObject.SendMessage("ShowWindowMessage", SendMessageOptions.DontRequireReceiver);
		gameObject.SetActive(true);
		this.onClose = onClose;
		if (onShow != null) onShow();
		
		var transition = Ease.InOutBounce;
		// Snapping to the start first makes every slide-in begin from the same place, even if a
		// hide tween was still running.
		transform.localPosition = startPosition;
		var targetLocal = noScreenOffset == false ? targetPosition + targetScreenOffset : targetPosition;
		
		// Tweens are tagged with this window, so this stops a running show or hide before the new
		// tween starts.
		tweener.removeTweens(this);
		tweener.addTween(transform, duration, startPosition, targetLocal).
			ease(transition).
				onComplete((obj) => {
					WindowsStack.PushWindow(base.gameObject, backButtonOnly);
				}).
					tag(this);
	}
	
	public void HideWindow() {
		WindowsStack.PopWindow(backButtonOnly);
	}
	
	public void Hide() {
		if (shown == false) {
			return;
		}
		shown = false;
		
		gameObject.SendMessage("HideWindowMessage", SendMessageOptions.DontRequireReceiver);
		
		if (this.onClose != null) this.onClose();
		if (onHide != null) onHide();
		
		var transition = Ease.InOutBounce;
		
		tweener.removeTweens(this);
		// Slides back from wherever the window is now, which may be partway through a show.
		tweener.addTween(transform, duration, transform.localPosition, startPosition).
			ease(transition).
				tag(this);
        if (waitNext != null && waitNext.Count > 0) {
            var item = waitNext[0];
            waitNext.RemoveAt(0);
            if (item.window != null) {
                item.window.ShowWindow(item.onClose);
            }
        }
	}
	
}
