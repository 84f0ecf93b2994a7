/*
 * Runs a UI window's life cycle. Init runs once: it keeps only the modules available for the
 * context object and initialises the modules and events. Show and Hide then run coroutines that
 * raise start and end events around waits of the show or hide speed. Settings holds the
 * configuration and plays the window animations, and the end of a hide destroys the window's game
 * object. Tap components route to SendEvent, which raises OnEvent or, when no handler is attached,
 * may hide the window; timed windows hide themselves after their set time.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

[ExecuteInEditMode()]
public class Window : MonoBehaviourExt
{
	/// <summary>
	/// Binds an action to a window so it can be raised later with no arguments; a null action does
	/// nothing.
	/// </summary>
	public class ManualEvent
	{
		private System.Action<Window> action;
		private Window window;
		
		public ManualEvent(Window window, System.Action<Window> action)
		{
			this.window = window;
			this.action = action;
		}
		
		public void Raise()
		{
			if (this.action != null)
			{
				this.action(this.window);
			}
		}
	}

	[System.Serializable()]
	public class Settings
	{
		public enum Type
		{
			Manual,
			Timed
		}

		[System.Serializable()]
		public class WindowModuleInit
		{ 
			public float depth = -50f; //Depth - Position in Z-Axis
			public WindowModule module; //Module itself
		}
		
		public Type type;
		
		public bool registerCameraEvents = true;
		public bool animate = true;

		public float showSpeed = 1f;
		public float hideSpeed = 1f;
	
		public bool depthIsStatic;
		/// <summary>
		/// Delay before a Timed window starts hiding once it has shown.
		/// </summary>
		public float time = 0;

		/// <summary>
		/// When set, a tap with no OnEvent handler attached hides the window.
		/// </summary>
		public bool hideOnNullEvent = false;
		
		public WindowAnimation[] windowAnimations;
		public WindowEvent[] windowEvents;
		public ME.Tweener animationTweener;

		public WindowModuleInit[] windowModules;

		public TBComponent[] events;

		public void InitModules(Window window, object fromObject)
		{
			if (this.windowModules != null)
			{
				var index = 0;
				// Available modules are compacted to the front of the array and replaced by what
				// Windows.InitModule returns; the array is then cut to the available entries.
				foreach (var module in this.windowModules)
				{
					if (module.module.IsAvailable(fromObject) == true)
					{
						this.windowModules[index++].module = Windows.InitModule(window, module.module, module.depth);
					}
				}
				System.Array.Resize(ref this.windowModules, index);
			}
		}

		public void ApplyOnShowStart(Window window)
		{
			this.StartAnimation(window, true);
		}

		public void ApplyOnShowEnd(Window window)
		{
			this.EndAnimation(window, true);
		}

		public void ApplyOnHideStart(Window window)
		{
			this.StartAnimation(window, false);
		}

		public void ApplyOnHideEnd(Window window)
		{
			this.EndAnimation(window, false);
			
			// Unity applies Destroy at the end of the frame, so the unsubscribe that follows in
			// HideInternal still reaches the window.
			GameObject.Destroy(window.gameObject);
		}
		
		public void SubscribeEvents(Window win)
		{
			if (this.events != null && this.events.Length > 0)
			{
				// The foreach casts every entry to TBTap, so each entry in events must be a TBTap.
				foreach (TBTap animation in this.events)
				{
					animation.OnTap += win.SendEvent;
				}
			}
		}
		
		public void UnsubscribeEvents(Window win)
		{
			if (this.events != null && this.events.Length > 0)
			{
				foreach (TBTap animation in this.events)
				{
					animation.OnTap -= win.SendEvent;
				}
			}
		}

		private void StartAnimation(Window window, bool forward)
		{
			if (this.animationTweener == null)
			{
				return;
			}
			
			// Each phase runs across every supported animation before the next starts: OnStart,
			// then OnShow, then OnEnd. Hiding uses the same three passes with OnHide and
			// hideSpeed.
			if (this.animate && forward)
			{
				foreach (var anim in this.windowAnimations)
				{
					if (anim.IsSupported() == true)
					{
						anim.OnStart(window, this.animationTweener);
					}
				}
				
				foreach (var anim in this.windowAnimations)
				{
					if (anim.IsSupported() == true)
					{
						anim.OnShow(window, this.showSpeed, this.animationTweener);
					}
				}
				
				foreach (var anim in this.windowAnimations)
				{
					if (anim.IsSupported() == true)
					{
						anim.OnEnd(window, this.animationTweener);
					}
				}
			}
			if (this.animate && !forward)
			{
				foreach (var anim in this.windowAnimations)
				{
					if (anim.IsSupported() == true)
					{
						anim.OnStart(window, this.animationTweener);
					}
				}
				
				foreach (var anim in this.windowAnimations)
				{
					if (anim.IsSupported() == true)
					{
						anim.OnHide(window, this.hideSpeed, this.animationTweener);
					}
				}
				
				foreach (var anim in this.windowAnimations)
				{
					if (anim.IsSupported() == true)
					{
						anim.OnEnd(window, this.animationTweener);
					}
				}
			}
		}

		private void EndAnimation(Window window, bool forward)
		{
			// Without a tweener no animation hook is called, even when animate is set.
			if (this.animationTweener == null)
			{
				return;
			}
			
			if (this.animate && forward)
			{
				foreach (var anim in this.windowAnimations)
				{
					if (anim.IsSupported() == true)
					{
						anim.OnReset(window, this.animationTweener, forward);
					}
				}
			}
			if (this.animate && !forward)
			{
				foreach (var anim in this.windowAnimations)
				{
					if (anim.IsSupported() == true)
					{
						anim.OnReset(window, this.animationTweener, forward);
					}
				}
			}
		}
	}
	
	private Windows.Type type;
	
	[System.NonSerialized()]
	public object fromObjectSystem;

	public string title = string.Empty;
	public Settings settings;
	public UICamera uiCamera;
	public UIPanel[] panels;
	public UIPanel[] panelsInner;
	public UITexture[] staticTextures;
	public Transform root;

	/// <summary>
	/// Holds one action per event type; registering a type again replaces the earlier action.
	/// </summary>
	private Dictionary<EventHandlerType, ManualEvent> manualEvents = new Dictionary<EventHandlerType, ManualEvent>();
	private float showTime;
	private float hideTime;
	
	/// <summary>
	/// Makes Init wire modules and events only once; later calls keep the first type and context
	/// object.
	/// </summary>
	private bool inited = false;
	
	public string GetTitle()
	{
		return this.title;
	}
	
	public Windows.Type GetWindowType()
	{
		return this.type;
	}
	
	public WindowModule GetModule(string name)
	{
		foreach (var module in this.settings.windowModules)
		{
			if (module.module.GetName() == name)
			{
				return module.module;
			}
		}
		
		return null;
	}
	
	/// <summary>
	/// Affects every module with that name, not only the first match.
	/// </summary>
	public void SetModuleActive(string name)
	{
		foreach (var module in this.settings.windowModules)
		{
			if (module.module.GetName() == name)
			{
				module.module.SetActive();
			}
		}
	}
	
	public void SetModuleInactive(string name)
	{
		foreach (var module in this.settings.windowModules)
		{
			if (module.module.GetName() == name)
			{
				module.module.SetInactive();
			}
		}
	}
	
	public void TurnOffUIEvents()
	{
		if (this.uiCamera != null) this.uiCamera.enabled = false;
	}
	
	public void TurnOnUIEvents()
	{
		if (this.uiCamera != null) this.uiCamera.enabled = true;
	}
	
	public void RegisterEvent(EventHandlerType type, System.Action<Window> action)
	{
		var evt = new ManualEvent(this, action);
		if (this.manualEvents.ContainsKey(type) == true)
		{
			this.manualEvents[type] = evt;
		}
		else
		{
			this.manualEvents.Add(type, evt);
		}
	}

	public ManualEvent GetEvent(EventHandlerType type)
	{
		ManualEvent evt = null;
		this.manualEvents.TryGetValue(type, out evt);
		return evt;
	}

	public delegate void EventHandler<T>(T sender)
	where T : Window;
	
	/// <summary>
	/// TBComponent is a type parameter here, so this delegate also serves OnManualEvent with an
	/// object argument.
	/// </summary>
	public delegate void EventHandler<T1, TBComponent>(T1 sender, TBComponent eventer)
	where T1 : Window;
	
	public event EventHandler<Window> OnShowStart;
	public event EventHandler<Window> OnHideStart;
	
	public event EventHandler<Window> OnShowEnd;
	public event EventHandler<Window> OnHideEnd;
	
	public event EventHandler<Window, TBComponent> OnEvent;
	public event EventHandler<Window, object> OnManualEvent;
	
	private void OnPitchHide(Vector2 fingerPos1, Vector2 fingerPos2)
	{
		this.Hide();
	}
	
	public void SetAlpha(float value)
	{
		foreach (var panel in this.panels)
		{
			panel.alpha = value;
		}
		foreach (var panel in this.panelsInner)
		{
			panel.alpha = value;
		}
		// Only modules available for the stored context object receive the alpha.
		foreach (var module in this.settings.windowModules)
		{
			if (module.module.IsAvailable(this.fromObjectSystem) == true)
			{
				module.module.SetAlpha(value);
			}
		}
	}

	public void Init (Windows.Type type, object fromObject)
	{
		if (this.inited == true) return;
		
		this.type = type;
		this.fromObjectSystem = fromObject;
		
		this.InitOther();
		
		this.inited = true;
	}

	private void InitOther ()
	{
		this.settings.InitModules(this, this.fromObjectSystem);
		
		// Each module gets the no-argument OnInit first, and the context overload only when the
		// context object is non-null; events follow the same pattern.
		foreach (var module in this.settings.windowModules)
		{
			if (module.module == null) continue;
			if (module.module.IsAvailable(this.fromObjectSystem) == false) continue;

			module.module.OnInit(this);
			if (this.fromObjectSystem != null)
			{
				module.module.OnInit(this, this.fromObjectSystem);
			}
		}
		
		foreach (var @event in this.settings.windowEvents)
		{
			if (@event == null) continue;

			@event.OnInit(this);
			if (this.fromObjectSystem != null)
			{
				@event.OnInit(this, this.fromObjectSystem);
			}
		}
		
		// With animation off, the show and hide coroutines wait zero seconds before their end
		// steps.
		this.showTime = (this.settings.animate == true) ? this.settings.showSpeed : 0f;
		this.hideTime = (this.settings.animate == true) ? this.settings.hideSpeed : 0f;
	}

	public void Show()
	{
		// Init does nothing if it has already run; a window that was never initialised gets the
		// default type and a null context.
		this.Init(this.type, this.fromObjectSystem);
		
		this.StartCoroutine(this.ShowInternal());
	}

	private IEnumerator ShowInternal()
	{
		if (this.OnShowStart != null) this.OnShowStart(this);
		
		this.settings.ApplyOnShowStart(this);
		// Tap subscriptions begin at show start, before the show wait, and are removed only at
		// hide end.
		this.settings.SubscribeEvents(this);
		
		yield return new WaitForSeconds(this.showTime);
		
		this.settings.ApplyOnShowEnd(this);

		if (this.OnShowEnd != null) this.OnShowEnd(this);
	
		if (this.settings.type == Window.Settings.Type.Timed)
		{
			// A Timed window starts hiding right after its show end, using settings.time as the
			// delay.
			this.Hide(this.settings.time);
		}
	}
	
	public void Hide(TBComponent evt)
	{
		this.Hide();
	}

	public void Hide(float delay)
	{
		this.StartCoroutine(this.HideInternal(delay));
	}

	public void Hide()
	{
		this.StartCoroutine(this.HideInternal());
	}

	private IEnumerator HideInternal(float delay = 0f)
	{
		// The window manager is told about the hide before any delay passes.
		Windows.OnWindowHideStart(this);
		
		// A negative delay is treated as zero, and a zero delay skips the wait.
		if (delay < 0f) delay = 0f;
		if (delay > 0f)
		{
			yield return this.StartCoroutine(this.WaitForSecondsFixed(delay));
		}
		
		this.settings.ApplyOnHideStart(this);
		
		if (this.OnHideStart != null) this.OnHideStart(this);
		
		yield return new WaitForSeconds(this.hideTime);

		// OnHideEnd handlers run before the animation reset, the destruction and the tap
		// unsubscription.
		if (this.OnHideEnd != null) this.OnHideEnd(this);
		
		this.settings.ApplyOnHideEnd(this);
		this.settings.UnsubscribeEvents(this);
	}

	public void SendEvent(object obj)
	{
		if (this.OnManualEvent != null) this.OnManualEvent(this, obj);
	}

	public void SendEvent(TBTap evt)
	{
		if (this.OnEvent != null)
		{
			this.OnEvent(this, evt);
		}
		else
		{
			if (this.settings.hideOnNullEvent == true)
			{
				this.Hide();
			}
		}
	}
	
	public void ArrangeButtonsByCircle(Vector2 position, float radius, float angle)
	{
		var deltaPos = Vector2.zero;
		
		var i = 0;
		// Buttons are placed in the order of events: index i out of the total count goes through
		// MathX.ArrangeByCircle with the given angle and radius, is offset by position, and z is
		// set to 0.
		var path = this.settings.events.Length;
		foreach (var btn in this.settings.events)
		{      
			deltaPos = position + MathX.ArrangeByCircle(i, path, angle, radius, 0f);
			btn.transform.localPosition = new Vector3(deltaPos.x, deltaPos.y, 0f);

			++i;
		}
	}
}
