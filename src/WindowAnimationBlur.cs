/*
 * Blur post-effect for window transitions, driven by two blur cameras cloned from prefabs. On
 * show, the first blur fades in just below the shown window's camera, while the second fades out
 * below the previous post-effect window. On hide, the two directions swap. When Windows returns no
 * previous post-effect window, the second blur is zeroed and switched off at once.
 */
using UnityEngine;

public class WindowAnimationBlur : WindowAnimation {

    public GameObject sourceFirst;
    public GameObject sourceSecond;

    Blur blurComponentFirst;
    Blur blurComponentSecond;

    public float strength = 3f;

    public override bool IsSupported() {

        return true;

    }

    public override bool IsPostEffect() {

        return true;

    }

    public override void OnInit(Transform componentsStorage) {

        // Both clones are parented under the shared storage at zero scale. Afterwards only their
        // Blur components and those components' cameras are used.
        var newObject = Instantiate(this.sourceFirst) as GameObject;
        newObject.transform.parent = componentsStorage;
        newObject.transform.localPosition = Vector3.zero;
        newObject.transform.localRotation = Quaternion.identity;
        newObject.transform.localScale = Vector3.zero;
        this.blurComponentFirst = newObject.GetComponent<Blur>();

        newObject = Instantiate(this.sourceSecond) as GameObject;
        newObject.transform.parent = componentsStorage;
        newObject.transform.localPosition = Vector3.zero;
        newObject.transform.localRotation = Quaternion.identity;
        newObject.transform.localScale = Vector3.zero;
        this.blurComponentSecond = newObject.GetComponent<Blur>();

    }

    public override void OnStart(Window window, ME.Tweener tweener) {

        // Removes tweens tagged with the window. Blur tweens are tagged with their component
        // instead and are cancelled in SetEffect.
        tweener.removeTweens(window);

    }

    public override void OnEnd(Window window, ME.Tweener tweener) {

    }

    public override void OnReset(Window window, ME.Tweener tweener, bool forward) {

        this.Reset(window, tweener, forward);

    }

    public override void OnShow(Window window, float time, ME.Tweener _tweener) {

        // Uses the global Windows tweener rather than the one passed in, so blur tweens always run
        // on the same tweener.
        this.SetBlur(window, time, Windows.instance.tweener);

    }

    public override void OnHide(Window window, float time, ME.Tweener _tweener) {

        this.UnsetBlur(window, time, Windows.instance.tweener);

    }

    public void Reset(Window window, ME.Tweener tweener, bool forward) {

    }

    void SetEffect(Blur comp, float depth, float time, ME.Tweener tweener, float from, float to) {

        comp.camera.depth = depth;
        comp.enabled = true;

        tweener.removeTweens(comp);
        // The tween value runs from 'from' to 'to' and maps to a blurSize between 0 and strength.
        // For example, strength 3 at value 0.5 gives blurSize 1.5.
        tweener.addTween(comp, time, from, to)
            .onUpdate((blur, value) => {
                blur.enabled = true;
                blur.blurSize = Mathf.Lerp(0f, this.strength, value);
            })
            .onComplete((blur) => {
                // Only fade-outs (to 0) switch the component off, whether they finish or are
                // cancelled.
                if (to <= 0f) {
                    comp.enabled = false;
                }
            })
            .onCancel((blur) => {
                if (to <= 0f) {
                    comp.enabled = false;
                }
            })
            .tag(comp);

    }

    public void SetBlur(Window window, float time, ME.Tweener tweener) {

        // The first blur camera sits half a depth step below the window camera. For example,
        // window depth 21 with step 0.5 gives 20.75.
        this.SetEffect(this.blurComponentFirst, window.camera.depth - Windows.GetDepthStep() / 2f, time, tweener, 0f, 1f);

        // The second blur follows a previous post-effect window looked up through Windows. When
        // none is returned, it is zeroed and disabled.
        int count = Windows.GetCountCreatedWithPostEffect();
        if (count > 0) {
            var prevWindow = Windows.GetWindowWithPostEffect(count - 1, window);
            if (prevWindow != null) {
                
                // Fades out from 1 to 0 under the previous window, the opposite of the first blur.
                this.SetEffect(this.blurComponentSecond, prevWindow.camera.depth - Windows.GetDepthStep() / 2f, time, tweener, 1, 0);

            } else {

                this.blurComponentSecond.blurSize = 0f;
                this.blurComponentSecond.enabled = false;

            }
        } else {

            this.blurComponentSecond.blurSize = 0f;
            this.blurComponentSecond.enabled = false;

        }

    }

    public void UnsetBlur(Window window, float time, ME.Tweener tweener) {

        // Reverses SetBlur: the first blur fades from 1 to 0 and is disabled at the end, while the
        // second fades back in under the previous window.
        this.SetEffect(this.blurComponentFirst, window.camera.depth - Windows.GetDepthStep() / 2f, time, tweener, 1f, 0f);

        int count = Windows.GetCountCreatedWithPostEffect();
        if (count > 0) {
            var prevWindow = Windows.GetWindowWithPostEffect(count - 1, window);
            if (prevWindow != null) {

                this.SetEffect(this.blurComponentSecond, prevWindow.camera.depth - Windows.GetDepthStep() / 2f, time, tweener, 0, 1);

            } else {

                this.blurComponentSecond.blurSize = 0f;
                this.blurComponentSecond.enabled = false;

            }
        } else {

            this.blurComponentSecond.blurSize = 0f;
            this.blurComponentSecond.enabled = false;

        }

    }

}
