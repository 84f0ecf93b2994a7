/*
 * Tracks open UI windows in a stack and handles the back action: Escape calls OnClick, which pops
 * the top window, or with none open shows the quit popup on the map menu or loads the previous
 * scene. Static members use the instance from the first Awake, so one must exist before they are
 * called.
 */
using System.Collections.Generic;
using UnityEngine;
using System;
using DataModel;

public class WindowsStack : MonoBehaviour
{
	public static WindowsStack instance;
	
    public static GameObject quitPopup;
    
	public static GameObject MoreGamesBannerPopup;
	
	public static bool disableBackButton;
	
	readonly Stack<GameObject> windowStack = new Stack<GameObject>();

	string previousScene = "startScreen";

	public static event Action onPop;

	public static event Action onPush;

	void Awake ()
	{
		if (instance == null)
		{
			instance = this;
		}
	}

	public static string PreviousScene
	{
		// If the remembered scene is the one already loaded, the map menu is returned instead, so
		// going back never reloads the same scene.
		get { return instance.previousScene == Application.loadedLevelName ? "RaceMapMenu" : instance.previousScene; }
	}

	public static void Clear()
	{
		instance.windowStack.Clear();
	}

	public static void PushWindow(GameObject window, bool backButtonOnly = false)
	{
		if (window == null)
			return;
		var active = GetActiveWindow();
		
		// A non-empty stack whose top is null, such as a destroyed window, is discarded before
		// pushing.
		if(GetActiveWindowsCount() > 0 && active == null)
		{
			instance.windowStack.Clear();
		}

		if (window == active)
			return;
		

		// With backButtonOnly the current top stays visible, and the stack only records the new
		// window for back navigation.
		if (!backButtonOnly && active != null)
		{
			active.SetActive(false);
		}
		instance.windowStack.Push(window);
		window.SendMessage("Show", SendMessageOptions.DontRequireReceiver);

		if (onPush != null) onPush();
	}

	public static GameObject PopWindow(bool backButtonOnly = false)
	{
		if (IsEmpty())
		{
			return null;
		}
		var popedWindow = instance.windowStack.Pop();
		// After the pop, the active window is the one beneath.
		var activeWindow = GetActiveWindow();
		if (!backButtonOnly && activeWindow != null)
		{
			activeWindow.SetActive(true);
		}

		if (popedWindow != null)
		{
			popedWindow.SendMessage("Hide", SendMessageOptions.DontRequireReceiver);
		}
	    if (onPop != null) onPop();
		return popedWindow;
	}

	public static GameObject GetActiveWindow()
	{
		return IsEmpty() ? null : instance.windowStack.Peek();
	}

	public static bool IsEmpty()
	{
		return GetActiveWindowsCount() == 0;
	}
	
	public static int GetActiveWindowsCount()
	{
		return instance.windowStack.Count;
	}
	
	void OnLevelWasLoaded(int level)
	{
		// Windows destroyed by the scene load compare equal to null, so a stale top clears the
		// stack.
		if(windowStack.Count > 0 && windowStack.Peek() == null)
		{
			windowStack.Clear();
		}
		
		var scene = Application.loadedLevelName;
		if (scene == "garage" || scene == "RaceMapMenu" || scene == "shop")
		{
			previousScene = scene;
		}

		// Escape is ignored in the garage and shop scenes.
		disableBackButton = scene == "garage" || scene == "shop";
	}

	void OnClick()
	{
	    // On the finish menu with at most one window open, back returns to the map.
	    if (Application.loadedLevelName.Equals("FinishGameMenu") && WindowsStack.GetActiveWindowsCount() <= 1)
	    {
	        Application.LoadLevel("RaceMapMenu");
	        return;
	    }
	    
	    if (Application.loadedLevelName.Contains("road"))
	    {
	        CatchRoadScene();
	        return;
	    }
	    if (!IsEmpty())
		{
			PopWindow();
		}
		else
		{
			if (Application.loadedLevelName.Equals("RaceMapMenu"))
			{
				TalkingDataGA.OnEnd();
				if (quitPopup == null)
				{
					quitPopup = GameObject.Find("QuitPopup");
				}
				quitPopup.SetActive(true);
			}
			else
			{
				Application.LoadLevel(Application.loadedLevelName == PreviousScene ? "RaceMapMenu" : PreviousScene);
			}
		}
	}

    private void CatchRoadScene()
    {
        IRaceManager raceManager = DataOwnerSample.DataModel.RaceManager;
        IRace race = raceManager.CurrentRace;

        // During a race, back presses the pause button; otherwise build index 1 is loaded.
        if (race != null) GameObject.Find("Pause Button").SendMessage("OnClick", SendMessageOptions.DontRequireReceiver);
        else Application.LoadLevel(1);  
    }

	void Update ()
	{
		if (disableBackButton) return;

		if (Input.GetKeyUp(KeyCode.Escape))
		{
			OnClick();
		}
	}
}
