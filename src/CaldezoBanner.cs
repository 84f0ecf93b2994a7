/*
 * Counts race starts once the data model exists, in an object kept across scene loads. A coroutine
 * waits a second, loads a full-screen banner, waits until it reports ready, then reports the
 * display and restarts the count.
 */
using UnityEngine;
using System.Collections;
using DataModel;
using System.Collections.Generic;

public class CaldezoBanner : MonoBehaviour 
{
    private int raceCount = 0;
    public int sessionsBeforeDisplay = 3;
    public int raceDisplayInterval = 3;
    private void OnLevelWasLoaded(int levelId)
    {
    }
    
    private IEnumerator Start()
    {
        // Yielding false waits one frame per loop, so subscribing waits until the model is
        // assigned instead of dereferencing null.
        while (DataOwnerSample.DataModel == null)
        {
            yield return false;
        }
        
        DataOwnerSample.DataModel.RaceManager.RaceStartEvent += race =>
        {
            raceCount++;
        };
    }
    
    private void Awake()
    {
        DontDestroyOnLoad(gameObject);
    }
    
    private void OnEnable()
    {
    }
    
    private void LoadFullScreen()
    {
    }
    
    private bool IsReady()
    {
        return false;
    }
    
    private void ShowFullScreen()
    {
        FlurryManager.FullScreenBanner();
        // Clearing the count makes race counting start over after each display.
        raceCount = 0;
    }
    
    private IEnumerator ShowFullscreenBanner()
    {
		yield return new WaitForSeconds(1);
        LoadFullScreen();
        yield return this.WaitFor(IsReady);
        ShowFullScreen();
    }
}
