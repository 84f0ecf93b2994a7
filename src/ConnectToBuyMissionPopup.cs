/*
 * On Start, passes this scene's buy-mission object and fuel observer into static fields of
 * MissionObserver.
 */
using UnityEngine;

public class ConnectToBuyMissionPopup : MonoBehaviour {
    public GameObject buyMissionGameObject;
    public FuelDataModelObserver fuelObserver;
    public GameObject refillWindow;
	
	// Use this for initialization
	void Start () {
        
        MissionObserver.buyMissionGameObject = buyMissionGameObject;
        MissionObserver.fuelObserver = fuelObserver;
	}
}
