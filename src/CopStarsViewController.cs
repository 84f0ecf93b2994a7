/*
 * Shows the current race's pursuit level as a row of star switchers, fills a star's slider from
 * pursuit points, and places effects over the stars. The race is read on enable, and the
 * RaceMapMenu scene loads when there is none. Level and point events drive UpdateSwitchers and
 * UpdateSwitchersSlider. SpawnCop and ReleaseCop keep a count that decides whether the police
 * effect plays.
 */
using System;
using System.Collections.Generic;
using DataModel;
using UnityEngine;

public class CopStarsViewController : MonoBehaviour
{
	[SerializeField]
	private List<UISwitcher> switchers;

	private IRace race;

	private int currentLevel;

	public static CopStarsViewController instance;

	public ParticleSystem VFX;
    public ParticleSystem policeVFX;

    /// <summary>
    /// Net spawns minus releases, never below zero; the police effect plays while it is positive.
    /// </summary>
    private int policeVfxRefCount;
    /// <summary>
    /// Horizontal distance from the first star to the effect, kept when effects are moved over
    /// other stars.
    /// </summary>
    private float offset;

    private void Awake()
    {
        instance = this;
    }

    private void OnEnable()
    {
        race = DataOwnerSample.DataModel.RaceManager.CurrentRace;

        if (race == null)
        {
            Application.LoadLevel("RaceMapMenu");
            return;
        }

        race.PursuitLevelChangedEvent += UpdateSwitchers;
        race.PursuitPointsChangedEvent += UpdateSwitchersSlider;
        UpdateSwitchers(race.PursuitLevel);

        if (VFX != null)
        {
            offset = switchers[0].transform.localPosition.x - VFX.transform.localPosition.x;
        }
        policeVfxRefCount = 0;
    }

    private void OnDisable()
    {
        if (race == null) return;
        race.PursuitLevelChangedEvent -= UpdateSwitchers;
        race.PursuitPointsChangedEvent -= UpdateSwitchersSlider;
    }

	public void SpawnCop()
	{
		// At pursuit level 0 a spawn is ignored and does not raise the count, though ReleaseCop
		// still lowers it.
		if (currentLevel == 0) return;
        SetVisibilityVFX(true);
	}

	public void ReleaseCop()
	{
        SetVisibilityVFX(false);
	}

    private void UpdateSwitchers(int level)
    {
		DataOwnerSample.DataModel.MissionManager.RegisterEvent(DataModel.DataSpace.MissionCategory.PursuitLevel, level);

        for (int i = 0; i < switchers.Count; ++i)
            switchers[i].State = i < level + 1;

        currentLevel = level;

        // The level-up effect moves to star level-1, so it only plays for levels 1 up to the star
        // count.
        if (VFX != null && level > 0 && level <= switchers.Count)
        {
            Vector3 pos = VFX.transform.localPosition;
            pos.x = switchers[currentLevel - 1].transform.localPosition.x - offset;
            VFX.transform.localPosition = pos;
            VFX.Play();
        }


    }

    private void SetVisibilityVFX(bool isVisible)
    {
        if (policeVFX == null) return;

        policeVfxRefCount += isVisible ? 1 : -1; 

        if(policeVfxRefCount<0)
        {
            policeVfxRefCount = 0;
        }

        // The clamp keeps the index valid: level 0 uses the first star, and a level above the star
        // count uses the last.
        int index = Mathf.Clamp(currentLevel, 1, switchers.Count) - 1;
        Vector3 pos = policeVFX.transform.localPosition;
        pos.x = switchers[index].transform.localPosition.x - offset;
        policeVFX.transform.localPosition = pos;

        if (policeVfxRefCount > 0)
        {
            policeVFX.Play();
        }
        else
        {
            policeVFX.Stop();
        }
    }

	private void UpdateSwitchersSlider(int points)
	{
        int nextPoints = race.GetPursuitPoint(currentLevel + 1);
        int currentPoints = race.GetPursuitPoint(currentLevel);
        // This is the fraction of the way from this level's threshold to the next; thresholds 100
        // and 300 with 200 points give 0.5.
        float step = (float)(points - currentPoints) / (nextPoints - currentPoints);
        if (currentLevel >= switchers.Count) return;
        switchers[currentLevel].GetComponent<UISlider>().sliderValue = step;
	}


}
