/*
 * Moves the map pieces to y 50 and the buttons to three screen heights, then tweens them back
 * while scaling from 2 to 1. Each object's tween value starts at tweenerSpeed and grows by
 * delayBetween per object. For example, with 1 and 0.1 and three pieces, the pieces get 1, 1.1 and
 * 1.2, and the first button gets 1.3.
 */
using UnityEngine;
using System.Collections;


public class GlobalMapPieces : MonoBehaviour
{
    public ME.Tweener tweener;
    public Transform[] pieces;
    public Transform[] buttons;
    public float tweenerSpeed = 1f;
    public float delayBetween = 0.1f;

    [ContextMenu ("Restart")]
    public void Start()
    {
        // Tweens tagged with this component are removed first, so choosing Restart again does not
        // stack animations.
        this.tweener.removeTweens(this);

        var p = this.tweenerSpeed;

        var count = this.pieces.Length;
        for (int i = 0; i < count; ++i)
        {
            var piece = this.pieces[i];
            var toPos = piece.localPosition;
            // Pieces always settle at y 0, whatever their y was before.
            toPos.y = 50f;
            piece.localPosition = toPos;
            toPos.y = 0f;
            this.StartCoroutine(Run(piece, toPos, p));
            p += this.delayBetween;
        }

        foreach (var button in this.buttons)
        {
            var toPos = button.localPosition;
            var fromY = toPos.y;
            toPos.y = Screen.height * 3f;
            button.localPosition = toPos;
            // Buttons return to the y they had before they were moved.
            toPos.y = fromY;
            this.StartCoroutine(Run(button, toPos, p));
            p += this.delayBetween;
        }
    }

    private IEnumerator Run(Transform obj, Vector3 toPos, float delay)
    {
        // The tweens are added one frame after Start has put the objects at their starting
        // positions.
        yield return false;
        this.tweener.addTween(obj, delay, toPos).ease(ME.Ease.Linear).tag(this);
        this.tweener.addTweenScale(obj, delay, Vector3.one * 2f, Vector3.one).ease(ME.Ease.Linear).tag(this);
    }
}
