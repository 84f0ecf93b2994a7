/*
 * Places an arrow beside a target UI object, turns it by a given angle and waggles it with a tween
 * until Hide is called. Arrows that are not listed in METutorialHelper.instance.arrows destroy
 * themselves at start.
 */
using System;
using System.Linq;
using ME;
using UnityEngine;

public class METutorialArrow : MonoBehaviour
{
    public Tweener tweener;
    public float waggleDuration = 0.5f;
    public float waggleAmount = 50f;

    void Start()
    {
        if (!METutorialHelper.instance.arrows.Contains(this))
        {
            Destroy(gameObject);
        }
    }

    public void ShowArrow(GameObject target, float angle)
    {
        // Taking the target's parent and layer puts the arrow in the same UI space, so the
        // target's local position can be copied directly.
        transform.parent = target.transform.parent;
        gameObject.SetLayers(target.layer);
        transform.localScale = Vector3.one * 100;
        var target_localPosition = target.transform.localPosition;
        target_localPosition.z = -10;
        transform.localPosition = target_localPosition;
        transform.localRotation = Quaternion.AngleAxis(angle, Vector3.forward);
        // waggle
        tweener.addTween(transform, waggleDuration, transform.localPosition + transform.up * waggleAmount).ease(ME.Ease.OutCubic).reflect().tag(this);
        gameObject.SetActive(true);
    }

    public void Hide()
    {
        tweener.removeTweens(this);
        gameObject.SetActive(false);
    }
}
