/*
 * Displays the fuel can as a fill bar with a fuel/tankage label, plays effects on changes and
 * opens the refill window on click. Subscriptions to fuel, tankage and current-car events are made
 * on enable and removed on disable. Each handler ends in UpdateValue, which reads both values
 * directly from the data model.
 */
using System.Collections.Generic;
using CodeStage.AntiCheat.ObscuredTypes;
using DataModel;
using UnityEngine;

[AddComponentMenu("DataModel/FuelDataModelObserver")]
public class FuelDataModelObserver : MonoBehaviourExt 
{
	private IDataModel _dataModel;

    public UISprite fillSprite;
    public UILabel storageLabel;
    public ParticleSystem highlightEffect;
    public ParticleSystem dropEffect;
    public PopupShowable refillWindow;

    /// <summary>
    /// Starts at -1 so the first fuel event cannot count as a drop.
    /// </summary>
    ObscuredInt lastValue = -1;

    public void Start()
    {
        UpdateValue();
    }

    public void OnEnable () 
	{
        DataOwnerSample.DataModel.FuelCan.FuelChangedEvent += OnFuelChanged;
        DataOwnerSample.DataModel.FuelCan.TankageChangedEvent += OnTankageChanged;
        DataOwnerSample.DataModel.Garage.CurrentCarChangedEvent += OnCarChange;
    }

    public void OnDisable()
	{
        if (DataOwnerSample.DataModel == null) return;
        DataOwnerSample.DataModel.FuelCan.FuelChangedEvent -= OnFuelChanged;
        DataOwnerSample.DataModel.FuelCan.TankageChangedEvent -= OnTankageChanged;
        DataOwnerSample.DataModel.Garage.CurrentCarChangedEvent -= OnCarChange;
    }

    public void Highlight()
    {
        if (highlightEffect != null)
            highlightEffect.Play();
    }

    public void Drop()
    {
        dropEffect.Play();
    }

    public void OnClick()
    {
		Dictionary<string, object> param = new Dictionary<string, object>();
		param.Add ("Click_GasolineIcon", 1);
		TalkingDataGA.OnEvent ("Click_GasolineIcon", param);
		
		Debug.Log("惦记汽油");

		if (DataOwnerSample.shopPopupShown) return;
        // Skipped while a shop popup is shown; otherwise ShowWindow is sent, with no error if
        // nothing receives it.
        refillWindow.gameObject.SendMessage("ShowWindow", SendMessageOptions.DontRequireReceiver);
    }


    private void OnCarChange(ICar car)
    {
        UpdateValue();
    }

    private void OnTankageChanged(ObscuredInt tankage)
    {
        Highlight();
        UpdateValue();

        // A tankage change refills for free and is then passed on as a fuel change, so lastValue
        // becomes the new tankage.
        DataOwnerSample.DataModel.FuelCan.RefillFree();
        OnFuelChanged(tankage);
    }

    private void OnFuelChanged(ObscuredInt fuel)
    {
        Highlight();
        // The drop effect plays only when fuel fell below the last seen value; the highlight plays
        // on every change.
        if (lastValue > fuel)
            Drop();
        
        lastValue = fuel;
        UpdateValue();
    }

    public void UpdateValue()
    {
        ObscuredInt fuel = DataOwnerSample.DataModel.FuelCan.Fuel;
        ObscuredInt tankage = DataOwnerSample.DataModel.FuelCan.Tankage;
        // 30 fuel out of 60 tankage gives a fill of 0.5 and the label 30/60.
        float fillStep = (float)fuel / tankage;

        storageLabel.text = fuel.ToString() + "/" + tankage.ToString();
        fillSprite.fillAmount = fillStep;
    }
}
