/*
 * Grayscale post-effect for window transitions, driven by two effect cameras cloned from prefabs.
 * On show, the first effect fades in half a depth step below the shown window's camera, while the
 * second fades out below the previous post-effect window. On hide, the directions swap. When no
 * previous window is returned, the second effect is zeroed and disabled. IsSupported is inherited
 * from WindowAnimation.
 */
using UnityEngine;

public class WindowAnimationGrayscale : WindowAnimation {

    public GameObject sourceFirst;
    public GameObject sourceSecond;

    GrayscaleEffect grayscaleComponentFirst;
    GrayscaleEffect grayscaleComponentSecond;

    public float strength = 1f;

    public override bool IsPostEffect() {

        return true;

    }

    public override void OnInit(Transform componentsStorage) {

        // Both clones are parented under the shared storage at zero scale. Afterwards only their
        // GrayscaleEffect components and those components' cameras are used.
        var newObject = Instantiate(this.sourceFirst) as GameObject;
        newObject.transform.parent = componentsStorage;
        newObject.transform.localPosition = Vector3.zero;
        newObject.transform.localRotation = Quaternion.identity;
        newObject.transform.localScale = Vector3.zero;
        this.grayscaleComponentFirst = newObject.GetComponent<GrayscaleEffect>();

        newObject = Instantiate(this.sourceSecond) as GameObject;
        newObject.transform.parent = componentsStorage;
        newObject.transform.localPosition = Vector3.zero;
        newObject.transform.localRotation = Quaternion.identity;
        newObject.transform.localScale = Vector3.zero;
        this.grayscaleComponentSecond = newObject.GetComponent<GrayscaleEffect>();

    }

    public override void OnStart(Window window, ME.Tweener tweener) {

        // Cancels running tweens on both effect components, which is where this class tags its
        // tweens.
        tweener.removeTweens(this.grayscaleComponentFirst);
        tweener.removeTweens(this.grayscaleComponentSecond);

    }

    public override void OnEnd(Window window, ME.Tweener tweener) {

    }

    public override void OnReset(Window window, ME.Tweener tweener, bool forward) {

        this.Reset(window, tweener, forward);

    }

    public override void OnShow(Window window, float time, ME.Tweener tweener) {

        // Uses the tweener passed in by the caller.
        this.SetGrayscale(window, time, tweener);

    }

    public override void OnHide(Window window, float time, ME.Tweener tweener) {

        this.UnsetGrayscale(window, time, tweener);

    }

    void SetEffect(GrayscaleEffect comp, float depth, float time, ME.Tweener tweener, float from, float to) {

        comp.camera.depth = depth;
        comp.enabled = true;

        tweener.removeTweens(comp);
        // The tween value maps to a strength between 0 and the strength field. For example, value
        // 0.25 with strength 1 gives 0.25.
        tweener.addTween(comp, time, from, to)
            .onUpdate((eff, value) => {
                // Updates the captured component rather than the tween target parameter.
                comp.enabled = true;
                comp.strength = Mathf.Lerp(0f, this.strength, value);
            })
            .onComplete((eff) => {
                // Only fade-outs (to 0) disable the component, whether they finish or are
                // cancelled.
                if (to <= 0f) {
                    comp.enabled = false;
                }
            })
            .onCancel((eff) => {
                if (to <= 0f) {
                    comp.enabled = false;
                }
            })
            .tag(comp);

    }

    public void Reset(Window window, ME.Tweener tweener, bool forward) {

    }

    public void SetGrayscale(Window window, float time, ME.Tweener tweener) {

        // The depth is half a depth step below the window camera. For example, depth 22 with step
        // 0.5 gives 21.75.
        this.SetEffect(this.grayscaleComponentFirst, window.camera.depth - Windows.GetDepthStep() / 2f, time, tweener, 0f, 1f);

        int count = Windows.GetCountCreatedWithPostEffect();
        if (count > 0) {
            // The previous post-effect window is looked up excluding this window. Its effect fades
            // from 1 to 0 as the new window's effect fades in.
            var prevWindow = Windows.GetWindowWithPostEffect(count - 1, window);
            if (prevWindow != null) {

                this.SetEffect(this.grayscaleComponentSecond, prevWindow.camera.depth - Windows.GetDepthStep() / 2f, time, tweener, 1, 0);

            } else {

                // With no previous post-effect window the second effect is reset immediately,
                // without a tween.
                this.grayscaleComponentSecond.strength = 0f;
                this.grayscaleComponentSecond.enabled = false;

            }
        } else {

            this.grayscaleComponentSecond.strength = 0f;
            this.grayscaleComponentSecond.enabled = false;

        }

    }

    public void UnsetGrayscale(Window window, float time, ME.Tweener tweener) {

        // Mirrors SetGrayscale: the first effect fades out and is disabled at the end, while the
        // second fades back in under the previous window.
        this.SetEffect(this.grayscaleComponentFirst, window.camera.depth - Windows.GetDepthStep() / 2f, time, tweener, 1f, 0f);

        int count = Windows.GetCountCreatedWithPostEffect();
        if (count > 0) {
            var prevWindow = Windows.GetWindowWithPostEffect(count - 1, window);
            if (prevWindow != null) {

                this.SetEffect(this.grayscaleComponentSecond, prevWindow.camera.depth - Windows.GetDepthStep() / 2f, time, tweener, 0, 1);

            } else {

                this.grayscaleComponentSecond.strength = 0f;
                this.grayscaleComponentSecond.enabled = false;

            }
        } else {

            this.grayscaleComponentSecond.strength = 0f;
            this.grayscaleComponentSecond.enabled = false;

        }

    }

}
