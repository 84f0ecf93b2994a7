/*
 * Registers a screen view for the configured ScreenKey when the chosen trigger fires. With Manual,
 * the view is sent only when Register is called from outside.
 */
using UnityEngine;
using System.Collections.Generic;

public class MEStatisticRegisterScreen : MonoBehaviour
{
	public enum Trigger
	{
		Manual = 0,
		OnEnable = 1,
		OnShowWindow = 2,
		OnClick = 3,
	}
	
    /// <summary>
    /// Selects which entry point, OnEnable, ShowWindow or OnClick, calls Register; the other entry
    /// points send nothing.
    /// </summary>
    public Trigger trigger;
	public MEStatistic.ScreenKey screen;
	
	public void OnEnable() 
	{
	    if (trigger == Trigger.OnEnable)
            Register();
	}

    public void OnClick()
    {
        // The four garage sub-screens send their own named TalkingData click event on every
        // OnClick, whatever the trigger, before the optional screen registration.
        if(screen.ToString() == "GARAGE_WHEELS")
        {
            TalkingDataGA.OnEvent("Click_Hub_Button", new Dictionary<string, object>() { { "Click_Hub_Button", 1 } });
            Debug.Log("screen=" + screen);
        }
        else if (screen.ToString() == "GARAGE_VINYLS")
        {
            TalkingDataGA.OnEvent("Click_Flower_Button", new Dictionary<string, object>() { { "Click_Flower_Button", 1 } });
            Debug.Log("screen=" + screen);
        }
        else if (screen.ToString() == "GARAGE_COLORS")
        {
            TalkingDataGA.OnEvent("Click_Paint_Button", new Dictionary<string, object>() { { "Click_Paint_Button", 1 } });
            Debug.Log("screen=" + screen);
        }
        else if (screen.ToString() == "GARAGE_CARS")
        {
            TalkingDataGA.OnEvent("Click_MyCar_Button", new Dictionary<string, object>() { { "Click_MyCar_Button", 1 } });
            Debug.Log("screen=" + screen);
        }

        if (trigger == Trigger.OnClick)
            Register();
    }
	
    public void ShowWindow()
    {
        // Registers only when the trigger is OnShowWindow.
        if (trigger == Trigger.OnShowWindow)
            Register();
    }
	
	public void Register()
	{
        MEStatistic.RegisterScreen(screen);
	}  
}
