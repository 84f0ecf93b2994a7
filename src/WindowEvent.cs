/*
 * Base class for window listeners. Either OnInit overload stores the window, subscribes once to
 * its show and hide events, and then calls the matching overridable OnInit. At hide end the
 * subclass's OnHideEnd runs first, and then all four subscriptions are removed.
 */
using UnityEngine;

public class WindowEvent : MonoBehaviourExt 
{
	private Window window;
	/// <summary>
	/// Prevents duplicate subscriptions when both OnInit overloads are called, as Window does when
	/// it has a context object.
	/// </summary>
	private bool inited;

	public void OnInit(Window window)
	{
		this.window = window;
		this.Init_INTERNAL();
		
		this.OnInit();
	}
	
	public void OnInit(Window window, object fromObject)
	{
		this.window = window;
		this.Init_INTERNAL();
		
		this.OnInit(fromObject);
	}
	
	private void Init_INTERNAL()
	{
		if (this.inited == true) return;
		
		this.window.OnShowStart += this.OnShowStart;
		this.window.OnShowEnd += this.OnShowEnd;

		this.window.OnHideStart += this.OnHideStart;
		this.window.OnHideEnd += this.OnHideEnd_INTERNAL;
		
		this.inited = true;
	}
	
	private void DeInit_INTERNAL(Window window)
	{
		this.window.OnShowStart -= this.OnShowStart;
		this.window.OnShowEnd -= this.OnShowEnd;
		
		this.window.OnHideStart -= this.OnHideStart;
		this.window.OnHideEnd -= this.OnHideEnd_INTERNAL;
	}
	
	public Window GetWindow()
	{
		return this.window;
	}

	private void OnHideEnd_INTERNAL(Window window)
	{
		this.OnHideEnd(window);
		this.DeInit_INTERNAL(window);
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
	
	public virtual void OnShowEnd(Window window)
	{
		
	}
	
	public virtual void OnHideStart(Window window)
	{
		
	}

	public virtual void OnHideEnd(Window window)
	{
		
	}
}
