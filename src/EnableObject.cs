/*
 * Sets a target object's active state to the configured value on a TBTap tap or a click; the tap
 * handler stays subscribed only while enabled.
 */
using UnityEngine;

public class EnableObject : MonoBehaviour {
	[SerializeField]
	GameObject go;
	[SerializeField]
	bool isActive;
	
	public TBTap tap;

	public void OnEnable(){
		if(tap != null){
			tap.OnTap += OnTap;
		}
	}

	public void OnDisable(){
		if(tap != null){
			tap.OnTap -= OnTap;
		}
	}
	
	void OnClick()
	{
		if (!enabled) {
			return;
		}
		OnTap(null);
	}
	
	void OnTap(TBComponent a){
		if(go != null) {
			go.SetActive(isActive);
		}
	}
}
