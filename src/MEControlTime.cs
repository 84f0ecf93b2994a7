/*
 * Shows a time string one character per label and blinks the separator dots by tweening their
 * alpha back and forth without end.
 */
using UnityEngine;


public class MEControlTime : MonoBehaviour {
  public UILabel[] timeLabels;
  public UILabel[] dots;
  public ME.Tweener tweener;

  // Use this for initialization
  public void Start ()
  {
    // Clearing tweens tagged with this first keeps a repeated Start from stacking a second blink
    // loop.
    tweener.removeTweens(this);
    tweener.addTween(dots, 1f, 1f, 0.4f)
      .repeat()
      .reflect()
      .tag(this)
      .onUpdate(delegate(UILabel[] objs, float value) {
        foreach(UILabel l in objs)
        {
          l.alpha = value;
        }
      });
  }
  
	public void SetTime (string time)
	{
    // Characters beyond the label count are dropped; a shorter string leaves later labels
    // unchanged.
    for (int i = 0, l = time.Length; i < l; i++)
    {
      if (i >= timeLabels.Length)
        return;

      timeLabels[i].text = time[i].ToString();
    }
	}
}
