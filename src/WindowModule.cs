/*
 * Base class for window parts that a window keeps only when IsAvailable accepts its context
 * object; subclasses override the virtual hooks. OnInit(Window) stores the window, subscribes once
 * to show start and hide end, and calls the no-argument OnInit. Hide end runs OnHideEnd and then
 * unsubscribes.
 */
using UnityEngine;
using System.Collections;

[ExecuteInEditMode()]
public class WindowModule : MonoBehaviourExt 
{
	public UIPanel[] panels;
	public float startDelay = 0;

	private Window window;
	/// <summary>
	/// Set and read only through SetActive, SetInactive and IsActive; nothing in this class acts on
	/// it.
	/// </summary>
	private bool isActive = true;
	private bool inited = false;
	
	public void SetAlpha(float value)
	{
		foreach (var panel in this.panels)
		{
			panel.alpha = value;
		}
	}
	
	public void OnInit(Window window)
	{
		this.window = window;
		
		this.Init_INTERNAL();
		this.OnInit_INTERNAL();
	}
	
	public void OnInit(Window window, object fromObject)
	{
		// This overload neither stores the window nor subscribes, so OnInit(Window) must run
		// first, as it does in Window's init.
		this.OnInit_INTERNAL(fromObject);
	}
	
	private void Init_INTERNAL()
	{
		if (this.inited == true) return;
		
		this.window.OnShowStart += this.OnShowStart_INTERNAL;
		this.window.OnHideEnd += this.OnHideEnd_INTERNAL;
		
		this.inited = true;
	}
	
	private void DeInit_INTERNAL(Window window)
	{
		this.window.OnShowStart -= this.OnShowStart_INTERNAL;
		this.window.OnHideEnd -= this.OnHideEnd_INTERNAL;
	}
	
	private void OnInit_INTERNAL(object fromObject = null)
	{
		if (fromObject != null)
		{
			this.OnInit(fromObject);
		}
		else
		{
			this.OnInit();
		}
	}
	
	public void WaitForDelay(System.Action callback)
	{
		this.StartCoroutine(this.WaitForDelay_INTERNAL(callback));
	}
	
	private IEnumerator WaitForDelay_INTERNAL(System.Action callback)
	{
		// The callback runs after startDelay seconds of scaled time; a null callback is skipped.
		yield return new WaitForSeconds(this.startDelay);
		
		if (callback != null)
		{
			callback();
		}
	}

	private void OnShowStart_INTERNAL(Window window)
	{
		this.OnShowStart(window);
	}

	private void OnHideEnd_INTERNAL(Window window)
	{
		this.OnHideEnd(window);
		this.DeInit_INTERNAL(window);
	}
	
	public Window GetWindow()
	{
		return this.window;
	}
	
	public bool IsActive()
	{
		return this.isActive;
	}

	public virtual bool IsAvailable(object fromObject)
	{
		return true;
	}
	
	public virtual string GetName()
	{
		return "All";
	}

	public void SetActive()
	{
		this.isActive = true;
	}

	public void SetInactive()
	{
		this.isActive = false;
	}

	public virtual void OnInit()
	{
		
	}
	
	public virtual void OnInit(object fromObject)
	{
		
	}
	
	public virtual void OnShowStart(Window window)
	{
		
	}

	public virtual void OnHideEnd(Window window)
	{
		
	}
}
