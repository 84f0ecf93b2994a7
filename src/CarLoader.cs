/*
 * Spawns the selected car model in a garage or shop scene and animates the switch between cars on
 * a podium. Awake registers the static instance and loads the garage's current car through Load,
 * which replaces the static current object. In the shop, circleTurn sinks and spins the podium
 * with HOTween, swaps the model once the sink ends, then raises the podium again. The static
 * isActive flag blocks new turns until OnCarChangeEnd runs. While needTurn is set, Update applies
 * the tweened angle and hologramAlpha each frame.
 */
using UnityEngine;
using System.Collections;
using DataModel;
using DataModel.DataSpace;
using Holoville.HOTween; 

public class CarLoader : MonoBehaviour
{
	/// <summary>
	/// The car model now in the scene. It is static, so every CarLoader shares it, and Load
	/// destroys whatever was spawned last.
	/// </summary>
	public static GameObject 		current;
	public Transform 				garageStatsTransform;
	public ShowroomType 			TypeOfRoom;

	public static CarLoader 		instance;
	public Transform 				_parent;
	public GameObject 				forcedModelSpawn;
	public Transform 				podiumCircle;
	public Material					hologramm;

	/// <summary>
	/// Tweened down to 0 while the podium sinks and up to 0.5 while it rises; Update writes it into
	/// the alpha of the hologram tint.
	/// </summary>
	[HideInInspector]
	public float					hologramAlpha = 1;
	/// <summary>
	/// Degrees added to circleInitRotation by Update. It is tweened from 0 to 180 while sinking,
	/// then from 180 to 45 on top of identity while rising.
	/// </summary>
	[HideInInspector]
	public float					angle = 70;

	Vector3							circleInitPosition;
	Quaternion						circleInitRotation;
	bool							needTurn;
	private float					circleTime = 1.5f;
	
	private CarId carToLoad;
    private IDataModel _dataModel;

	/// <summary>
	/// Cleared when a turn starts and set again only in OnCarChangeEnd, so circleTurn calls made
	/// mid-animation are ignored.
	/// </summary>
	private static bool isActive = true;
	public static bool IsActive{
		get{
			return isActive;
		}
	}

	public enum ShowroomType
	{
		SHOP,
		GARAGE,
		/// <summary>
		/// Shares SHOP's value, so a check against SHOP also holds for SHOWROOM.
		/// </summary>
		SHOWROOM = SHOP
	}
	void Awake(){
		instance = this;
		Init();
	}
	
	/// <summary>
	/// Called after the old model is destroyed, so its assets, no longer referenced, can be
	/// released before the next prefab loads.
	/// </summary>
	public static void unload()
	{
		Resources.UnloadUnusedAssets();
		System.GC.Collect();
	}

	private void Init()
	{
		// Only the shop records the podium's start position; circleTurn sinks the podium relative
		// to this stored point.
		if (TypeOfRoom == ShowroomType.SHOP && podiumCircle){
			circleInitPosition = podiumCircle.position;
		}
		isActive = true;
        _dataModel = DataOwnerSample.DataModel;
		CarId id = _dataModel.Garage.CurrentCar.CarId;	
		Load(id);
		// Reads the logo from the CarProperties component on the spawned car, so Load must have
		// left current set.
		if (hologramm != null)
		{
			hologramm.mainTexture = current.GetComponent<CarProperties>().carShopLogo;
		}
	}

	
	void Update(){
		if (podiumCircle != null && needTurn)
		{
			// Resets to the stored rotation before adding angle, so the turn is absolute and does
			// not build up frame after frame.
			podiumCircle.rotation = circleInitRotation;
			podiumCircle.Rotate(0, angle, 0);
			if (hologramm != null)
				hologramm.SetColor("_TintColor", new Color(0.5f, 0.5f, 0.5f, hologramAlpha));
		}
	}

	[ContextMenu("Load")]
	public void Load(CarId id)
	{
        if (_dataModel == null)
        {
            _dataModel = DataOwnerSample.DataModel;
        }

        // In the garage only cars the garage returns can be shown; for any other car the current
        // model stays.
        if (TypeOfRoom == ShowroomType.GARAGE && _dataModel.Garage.GetCar(id) == null)
            return;

        DestroyImmediate(current);
        current = null;
        unload();

        var path = CarClientOptions.GetResourcePath(id);
        // A forced model replaces the resource prefab, and CurrentVisibleCarId is then left
        // unchanged.
        if (forcedModelSpawn != null)
        {
            current = Instantiate(forcedModelSpawn) as GameObject;
        }
        else
        {
            _dataModel.Garage.CurrentVisibleCarId = id;
            current = Instantiate(Resources.Load(path)) as GameObject;
        }
		// With a parent, the car sits 0.1 units above the parent's origin and faces the parent's
		// way; without one it is turned 180 degrees about Y.
		if (_parent != null)
		{
			current.transform.parent = _parent;
			current.transform.localPosition = Vector3.zero + Vector3.up*0.1f;
			current.transform.rotation = _parent.rotation;
		}
        else
            current.transform.Rotate(0f, 180f, 0f);
    }	

 	public void circleTurn(CarId _carId)
	{
		if (!isActive)
			return;
		if (podiumCircle)
		{
			// Choosing the car already shown does nothing.
			if (_dataModel.Garage.CurrentVisibleCarId == _carId)
				return;
			carToLoad = _carId;
			isActive = false;
            // Drops the podium 8 units below its start over 1.5 seconds; newCarUp fires once it is
            // fully down.
            HOTween.To(podiumCircle, circleTime,
                       new TweenParms().Prop("position", circleInitPosition + Vector3.up * -8)
                                       .Ease(EaseType.EaseInCubic)
                                       .OnComplete(newCarUp));
			
			circleInitRotation = podiumCircle.rotation;
			angle = 0;
			needTurn = true;
            HOTween.To(this, circleTime, new TweenParms().Prop("angle", 180).Ease(EaseType.EaseInCubic));

			// позволяет выбирать другой магазинный автомобиль
            _dataModel.Garage.CurrentVisibleCarId = _carId;
			
            HOTween.To(this, circleTime, new TweenParms().Prop("hologramAlpha", 0).Ease(EaseType.EaseOutCubic));

			if (CarCell.lastClickedCell != null)
			{
				Transform popupThn = CarCell.lastClickedCell.GetActivePopup();
                HOTween.To(popupThn.gameObject.transform, circleTime,
                           new TweenParms().Prop("localPosition", new Vector3(300, 0, 0)).Ease(EaseType.EaseInCubic));
			}
		}
	}
	void newCarUp()
	{
		StartCoroutine(waitAndLoad(0.3f));
	}

	/// <summary>
	/// Loads the new car while the podium is at the bottom, waits 0.3 seconds, then starts the
	/// rise.
	/// </summary>
	IEnumerator waitAndLoad(float time)
	{
		Load(carToLoad);
		yield return new WaitForSeconds(time);
		waitAndLoad();
	}

	/// <summary>
	/// Raises the podium 8 units from where it now is, turns it to 45 degrees from identity, and
	/// fades the hologram to half alpha, ending in OnCarChangeEnd.
	/// </summary>
	void waitAndLoad()
	{
		if (hologramm != null)
			hologramm.mainTexture = current.GetComponent<CarProperties>().carShopLogo;
        HOTween.To(podiumCircle, circleTime,
                   new TweenParms().Prop("position", (podiumCircle.transform.position + Vector3.up * 8))
                                   .Ease(EaseType.EaseOutCubic).OnComplete(OnCarChangeEnd));
		circleInitRotation = Quaternion.identity;
        HOTween.To(this, circleTime, new TweenParms().Prop("angle", 45).Ease(EaseType.EaseOutCubic));
        HOTween.To(this, circleTime, new TweenParms().Prop("hologramAlpha", 0.5f).Ease(EaseType.EaseInCubic));

		if (CarCell.lastClickedCell != null)
		{
			CarCell.lastClickedCell.SetupPopup();
			Transform text = CarCell.lastClickedCell.GetActivePopup();
            HOTween.To(text.gameObject.transform, circleTime,
                       new TweenParms().Prop("localPosition", new Vector3(-25, 0, 0)).Ease(EaseType.EaseOutCubic));
		}
	}
	
	/// <summary>
	/// Reopens circleTurn and stops Update from overriding the podium rotation.
	/// </summary>
	void OnCarChangeEnd()
	{
		isActive = true;
		needTurn = false;
	}
}
