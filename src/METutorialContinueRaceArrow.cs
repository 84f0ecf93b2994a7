/*
 * When the continue-race screen appears, points tutorial arrow 1 at its free continue button,
 * turned 180 degrees.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class METutorialContinueRaceArrow : MonoBehaviour
{
    IEnumerator Start()
    {
        // Subscribes only after one second; OnDisable removes the handler.
        yield return new WaitForSeconds(1f);
        MEContinueRace.OnShow += OnContinueRaceShow;
    }

    void OnDisable()
    {
        MEContinueRace.OnShow -= OnContinueRaceShow;
    }

    void OnContinueRaceShow(MEContinueRace instance)
    {
        METutorialHelper.ShowArrow(1, instance.continueButtonFree, 180);
    }
}
