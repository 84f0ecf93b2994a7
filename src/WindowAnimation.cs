/*
 * Base class whose hooks do nothing by default; Window.Settings calls OnStart, OnShow or OnHide,
 * OnEnd and later OnReset on each animation whose IsSupported returns true.
 */
using UnityEngine;

public class WindowAnimation : MonoBehaviourExt 
{
	public virtual void OnInit(Transform componentsStorage)
	{
		
	}
	
	public virtual void OnReset(Window window, ME.Tweener tweener, bool forward)
	{
		
	}

	public virtual void OnStart(Window window, ME.Tweener tweener)
	{
		
	}

	public virtual void OnEnd(Window window, ME.Tweener tweener)
	{
		
	}

	public virtual void OnShow(Window window, float time, ME.Tweener tweener)
	{
		
	}

	public virtual void OnHide(Window window, float time, ME.Tweener tweener)
	{
		
	}
	
	public virtual bool IsPostEffect()
	{
		return false;
	}
	
	public virtual bool IsSupported()
	{
		return true;
	}
}
