/*
 * Shows the new-score label on enable only when the "NewScore" preference is 1.
 */
using UnityEngine;

public class ShowNewScoreLabel : MonoBehaviourExt
{
	public GameObject newScoreLabel;

	public void OnEnable()
	{
		if(PlayerPrefs.GetInt("NewScore", 0) == 1)
		{
			newScoreLabel.SetActive(true);
		}
		else
		{
			newScoreLabel.SetActive(false);
		}
	}
}
