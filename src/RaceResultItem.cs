/*
 * Counts a result label up from zero to a target over timeToShow seconds, formatted either as time
 * or as a space-grouped number.
 */
using UnityEngine;
using System.Collections;
using ME;

public class RaceResultItem : MonoBehaviourExt
{
    public UILabel valueLabel;
    public bool timeLabel = false;
    public float timeToShow = 1f;

    public void SetValue(float value)
    {
        // Float results are rounded to the nearest whole number before counting.
        SetValue(Mathf.RoundToInt(value));
    }
    
    public void SetValue(int value)
    {
        StartCoroutine(SetValueYield(value));
    }
    
    IEnumerator SetValueYield(int value)
    {
        // Forces time scale back to 1, since the count-up is driven by Time.deltaTime.
        Time.timeScale = 1f;

        float timer = 0;
        while (timer < 1f)
        {
            // Timer runs from 0 to 1 over timeToShow seconds, e.g. 2 seconds at 50 frames per
            // second adds 0.01 per frame.
            timer += Time.deltaTime / timeToShow;
            int curValue = Mathf.RoundToInt(Mathf.Lerp(0, value, timer));
            if (valueLabel)
            {
                if(timeLabel)
                {
                    valueLabel.text = ME.Strings.SecondsToTime(curValue);
                }
                else
                {
                    valueLabel.text = curValue.ToString("### ### ### ##0");
                }
                
                yield return false;
                
                // After each frame's interpolated text the label is set to the exact target, so
                // once the loop ends it shows the final value.
                if(timeLabel)
                {
                    valueLabel.text = ME.Strings.SecondsToTime(value);
                }
                else
                {
                    valueLabel.text = value.ToString("### ### ### ##0");
                }
            }
        }
    }
}
