/*
 * Ends the tutorial on a finger tap or UI click: clears the saved tutorial flag, stops the current
 * race and loads the race map menu through the Loading scene.
 */
using UnityEngine;

public class EndTutorialButton : MonoBehaviour
{

	public TBFingerDown fingerDown;

	public void OnEnable()
	{
		fingerDown.OnFingerDown += OnTap;
	}
	public void OnDisable()
	{
		fingerDown.OnFingerDown -= OnTap;

	}

	public void OnClick()
	{
		// OnTap never reads its argument, so a click can pass null.
		OnTap(null);
	}

	void OnTap (TBFingerDown a)
	{
		TutorialStart.EndTutorial();

		PlayerPrefs.SetInt("TutorialStarted",0);

		DataOwnerSample.DataModel.RaceManager.CurrentRace.Stop();
		LoaderVFX.SceneToLoad = "RaceMapMenu";
		LoaderVFX.delay = 0.2f;
		Application.LoadLevel("Loading");

	}



}
