/*
 * After a delay on each enable, this clones the sourceTransform UI element and moves the clone
 * from its spot under sourceCamera to the matching viewport spot under targetCamera. It then
 * reparents the clone beside toTransform and tweens it toward toTransform's local position while
 * fading it out, destroying it at the end. The completed flag makes the flight happen once per
 * component lifetime; later enables restart the coroutine, but it exits at once.
 */
using UnityEngine;
using System.Collections;
using ME;

public class METransformToTransform : MonoBehaviourExt {

    public Camera sourceCamera;
    public Camera targetCamera;
    public UIAlpha sourceTransform;
    public Transform toTransform;
    public UIAlpha uiAlpha;

    public float delay = 3f;
    public float duration = 3f;

    private bool completed;

    public void Start() {
        completed = false;
    }

    public void OnEnable() {
        // Stopping coroutines first keeps a second pending Show from starting when the object is
        // toggled during the delay.
        this.StopAllCoroutines();
        this.StartCoroutine(this.Show());
    }

    private IEnumerator Show() {

        if (this.completed == true) yield break;

        yield return new WaitForSeconds(this.delay);

        if (this.sourceTransform && this.sourceCamera) {

            var instance = (UIAlpha)Instantiate(this.sourceTransform);

            instance.transform.parent = this.sourceTransform.transform.parent;
            instance.transform.localPosition = this.sourceTransform.transform.localPosition;
            instance.transform.localScale = Vector3.one;

            var position = instance.transform.position;
            if (this.sourceCamera) {

                // The world position becomes sourceCamera viewport coordinates (0 to 1 across the
                // screen) and then goes back into world space through targetCamera, so the clone
                // appears at the same screen spot in the other camera's view.
                var pos = this.sourceCamera.WorldToViewportPoint(position);
                if (this.targetCamera) {

                    var rPos = this.targetCamera.ViewportToWorldPoint(pos);
                    instance.transform.position = rPos;

                }

                if (this.toTransform) {

                    instance.transform.parent = this.toTransform.parent;
                    pos = instance.transform.localPosition;
                    // Zeroing z keeps the clone in the plane of its new parent.
                    pos.z = 0f;
                    instance.transform.localPosition = pos;
                    
                }

                instance.gameObject.SetLayers(this.toTransform.gameObject.layer);

                var startPos = instance.transform.localPosition;
                var endPos = this.toTransform.localPosition;

                instance.gameObject.SetActive(false);
                instance.gameObject.SetActive(true);

                TweenerGlobal.instance.removeTweens(this);
                TweenerGlobal.instance.addTween(instance.transform, this.duration, 0f, 1f).ease(Ease.InOutElastic).tag(this).onUpdate((obj, value) => {

                    // Unity's null check is true for a destroyed object, so these guards stop the
                    // callbacks from touching a clone that is already gone.
                    if (instance == null) return;

                    instance.alpha = 1f - value;
                    instance.transform.localPosition = Vector3.Lerp(startPos, endPos, value);

                }).onComplete((obj) => {

                    if (instance == null) return;

                    Destroy(instance.gameObject);
                    
                });

                // The flag is set only when a clone was made, so a missing sourceTransform or
                // sourceCamera lets a later enable try again.
                this.completed = true;

            }

        }

    }

}
