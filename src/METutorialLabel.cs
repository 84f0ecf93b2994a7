/*
 * Slides a localized text panel between its scene position and targetPosition with tweens. Showing
 * while it is already shown first slides the panel out, waits one duration and then slides it back
 * in with the new text.
 */
using ME;
using UnityEngine;

public class METutorialLabel : MonoBehaviour
{
    public UILabel textLabel;
    public Vector3 targetPosition;
    public float duration = 1f;
    public GameObject root;
    public Tweener tweener;
    bool isShown;
    Vector3 startPosition;

    void Awake()
    {
        // Captured in Awake, so the hidden position is the one placed in the scene.
        startPosition = root.transform.localPosition;
    }

    void SetVisible(bool isVisible)
    {
        var target = root.transform;
        var fromPosition = isVisible ? startPosition : this.targetPosition;
        var targetPosition = isVisible ? this.targetPosition : startPosition;
        // Removing the tweens tagged with this cancels any running slide or any pending delayed
        // show.
        tweener.removeTweens(this);
        tweener.addTween(target, duration, fromPosition, targetPosition).tag(this);
    }

    void ShowInternal(string text)
    {
        textLabel.text = Localization.instance.Get(text);
        SetVisible(true);
        isShown = true;
    }

    public void Show(string text)
    {
        if (isShown)
        {
            this.Hide();
            // A dummy 0-to-1 tween acts as a one-duration timer. If Show is called again during
            // it, isShown is already false, so ShowInternal runs at once and its removeTweens call
            // cancels this timer.
            tweener.addTween(root.transform, duration, 0, 1).onComplete(t =>
            {
                this.ShowInternal(text);
            }).tag(this);
        }
        else
        {
            this.ShowInternal(text);
        }
    }

    public void Hide()
    {
        this.SetVisible(false);
        this.isShown = false;
    }
}
