/*
 * Sets a target object's active state to the configured value on a TBFingerDown press or a click;
 * OnClick acts even while disabled.
 */
using UnityEngine;

public class EnableObjectOnDown : MonoBehaviour {
	[SerializeField]
	GameObject go;
	[SerializeField]
	bool isActive;
	
	public TBFingerDown tb;

	public void OnEnable(){
		if(tb != null){
			tb.OnFingerDown += OnDown;
		}
	}
	
	public void OnDisable(){
		if(tb != null){
			tb.OnFingerDown -= OnDown;
		}
	}
	
	void OnClick()
	{
		OnDown(null);
	}
	
	void OnDown(TBComponent a){
		if(go != null) {
			go.SetActive(isActive);
		}
	}
}
