/// <summary>
/// The back stack is a simple tool that helps the back button restore previous panels when shops popups are closed.
/// This script should be placed on the button closing the current panel.
/// </summary>
using System;
using UnityEngine;

using System.Collections;
using System.Collections.Generic;

public class GUI_ButtonBackStack : MonoBehaviour
{
	/// <summary>
	/// Instance of our self.
	/// </summary>
	public static GUI_ButtonBackStack Instance;

	/// <summary>
	/// Event definition for clicling back button.
	/// </summary>
	public static event Action onClick;

	// A stack containing the panel history
	public Stack<GameObject> backStack;
	
	// Reference to the currently active panel
	public GameObject currentPanel;

	// Reference to animation
	public AnimationClip _animation;

	/// <summary>
	/// Start this instance.
	/// </summary>
	void Start()
	{
		// Instantiate our instance
		Instance = this;

		// Initialize thestack
		this.backStack = new Stack<GameObject>();
	}
		
	/// <summary>
	/// Pushes a panel onto the stack
	/// </summary>
	/// <param name='currentpanel'>
	/// The panel that was shown before switching; it is restored when going back
	/// </param>
	/// <param name='switchedPanel'>
	/// The panel that is shown now
	/// </param>
	public void Push(UnityEngine.GameObject currentpanel, UnityEngine.GameObject switchedPanel)
	{
		// Remember the panel that called us
		this.currentPanel = switchedPanel;

		// Push the panel on the stack which called us
		this.backStack.Push(currentpanel);
	}
	
	/// <summary>
	/// OnCLick event handler
	/// </summary>
	void OnClick()
	{
		backButtonProcess();
	}

	/// <summary>
	/// backStack is created in Start, so calling this earlier throws.
	/// </summary>
	public void backButtonProcess()
	{
		if (WindowsStack.instance != null)
		{
			var activeCount = WindowsStack.GetActiveWindowsCount();
			if (activeCount > 0)
			{
				var temp = WindowsStack.PopWindow(false);
				// A null pop while windows still count as active falls back to loading the
				// previous scene.
				if(temp != null)
				{
					temp.SetActive(false);
				}
				else
				{
					LoaderVFX.delay = 1.5f;
					LoaderVFX.SceneToLoad = WindowsStack.PreviousScene;
					Application.LoadLevel("Loading");
				}
				// Returning here means one press closes at most one popup and never also steps
				// back a panel.
				return;
			}
		}
		if (this.backStack.Count <= 0)
		{
			LoaderVFX.delay = 1.5f;
			LoaderVFX.SceneToLoad = WindowsStack.PreviousScene;
			Application.LoadLevel("Loading");
		}
		else
		{
			// Listeners fire only on a panel step back, before the pop, never on popup close or
			// scene load.
			if (onClick != null)
			{
				onClick();
			}

			// Fetch the top element of the stack 
			GameObject prevPanel = this.backStack.Pop();

			// Enable this element
			prevPanel.SetActive(true);
			
			// Disable the current panel
			this.currentPanel.SetActive(false);
			
			// Remember to current panel
			this.currentPanel = prevPanel;
		}
	}

	void Update()
	{
		if (Input.GetKeyUp(KeyCode.Escape))
		{
			Debug.LogError("TEST_3");
			// Also reaches OnClick on other components of this GameObject; none is required.
			SendMessage("OnClick", SendMessageOptions.DontRequireReceiver);
		}
	}
}
