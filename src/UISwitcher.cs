/*
 * A two-state toggle that activates onGameObject and deactivates offGameObject to match state,
 * including in the editor. Setting State raises OnChanged, while StartState only applies the
 * state. A tap on the optional TBTap flips State, but only while the component is enabled.
 */
using System;
using UnityEngine;

[ExecuteInEditMode]
public class UISwitcher : MonoBehaviour 
{
	public GameObject onGameObject;
	
	[SerializeField]
	private GameObject offGameObject;
	
	[SerializeField]
	private bool state;
	
	public bool State
	{
		get { return state; }
		
		set 
		{ 
			state = value;
			UpdateState();
			
			if(OnChanged != null) OnChanged(this);
		}
	}
	
	public bool StartState { set { state = value; UpdateState(); } }
	
	public event Action<UISwitcher> OnChanged;
	public TBTap tap;
	
	[ContextMenu("Update state")]
	void UpdateState()
	{
		if(onGameObject != null) onGameObject.SetActive(state);
        if (offGameObject != null) offGameObject.SetActive(!state);
	}
	
	void Start () 
	{
		UpdateState();
	}

	public void OnEnable()
	{
		if (tap != null)
			tap.OnTap += OnTap;
	}
	
	public void OnDisable()
	{
		if (tap != null)
			tap.OnTap -= OnTap;
	}

	void OnTap(TBComponent a)
	{
		State = !State;
	}
}
