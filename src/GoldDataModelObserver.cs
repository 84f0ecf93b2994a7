/*
 * Mirrors the account's gold in a UILabel. The label is set once in Start and again on each
 * GoldChangedEvent, which also plays the spend clip when gold drops and the added clip when it
 * rises.
 */
using System;
using CodeStage.AntiCheat.ObscuredTypes;
using DataModel;
using UnityEngine;
using Common.GoogleAnalytics;

[AddComponentMenu("DataModel/GoldDataModelObserver")]
public class GoldDataModelObserver : MonoBehaviour 
{
	private IDataModel _dataModel;
	private UILabel label;
	
	public UISprite icon;

	public AudioClip cashAddedClip;
	public AudioClip cashSpendClip;

	private void Start () 
	{
		_dataModel = DataOwnerSample.DataModel;
		if (_dataModel == null) return;
		label = GetComponent<UILabel>();	
		// Digits are grouped by spaces and leading spaces are trimmed, so 25000 shows as 25 000.
		label.text = decimal.Parse(_dataModel.Account.Gold.ToString()).ToString("# ### ### ##0").Trim();
		_dataModel.Account.GoldChangedEvent += OnGoldChanged;
	}


	private void OnGoldChanged(ObscuredInt gold, int delta)
	{
		if (delta < 0)
			NGUITools.PlaySound(cashSpendClip, 1, 1);
		else if (delta > 0)
			NGUITools.PlaySound(cashAddedClip, 1, 1);

		label.text = gold.ToString("# ### ### ##0").Trim();
    }

	private void OnDestroy()
	{
		if (_dataModel == null) return;
		_dataModel.Account.GoldChangedEvent -= OnGoldChanged;
	}
}
