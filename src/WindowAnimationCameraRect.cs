/*
 * Animates a window's camera on show and hide with an OutExpo tween tagged with the window. Show
 * keeps the full viewport and grows the orthographic size from 0.75 to 1. Hide runs the value from
 * 1 to 0 and shrinks the viewport toward the centred 80% rect, leaving the size unchanged.
 */
using UnityEngine;

public class WindowAnimationCameraRect : WindowAnimation {

    Rect normalRect = new Rect(0f, 0f, 1f, 1f);
    Rect endToRect = new Rect(0.1f, 0.1f, 0.8f, 0.8f);
    float endFromSize = 0.75f;

    public override void OnStart(Window window, ME.Tweener tweener) {

        // Cancels any show or hide tween still running for this window, since those tweens are
        // tagged with it.
        tweener.removeTweens(window);

    }

    public override void OnEnd(Window window, ME.Tweener tweener) {

    }

    public override void OnShow(Window window, float time, ME.Tweener tweener) {

        tweener.addTween(window, time, 0f, 1f)
            .ease(ME.Ease.OutExpo)
            .onUpdate((_window, value) => {

                if (_window != null) this.SetCameraRect(_window.camera, false, value);

            })
            .tag(window);

    }

    public override void OnHide(Window window, float time, ME.Tweener tweener) {

        tweener.addTween(window, time, 1f, 0f)
            .ease(ME.Ease.OutExpo)
            .onUpdate((_window, value) => {

                if (_window != null) this.SetCameraRect(_window.camera, true, value);

            })
            .tag(window);

    }

    void SetCameraRect(Camera camera, bool useRect, float value) {

        if (useRect == true) {

            // Lerps each field from endToRect to normalRect. For example, value 0.5 gives the rect
            // (0.05, 0.05, 0.9, 0.9).
            camera.rect = new Rect(Mathf.Lerp(this.endToRect.x, this.normalRect.x, value),
                                   Mathf.Lerp(this.endToRect.y, this.normalRect.y, value),
                                   Mathf.Lerp(this.endToRect.width, this.normalRect.width, value),
                                   Mathf.Lerp(this.endToRect.height, this.normalRect.height, value));

        } else {

            camera.rect = this.normalRect;
            camera.orthographicSize = Mathf.Lerp(this.endFromSize, 1f, value);

        }

    }

}
