/*
 * Keeps a UILabel showing the account's cash. The label is set once in Start and again on each
 * CashChangedEvent, which also plays the spend clip for a negative delta and the added clip for a
 * positive one.
 */
using System;
using CodeStage.AntiCheat.ObscuredTypes;
using DataModel;
using UnityEngine;

[AddComponentMenu("DataModel/CashDataModelObserver")]
public class CashDataModelObserver : MonoBehaviour {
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
		// The custom format groups digits with spaces, and Trim drops the leading spaces left by
		// unused # positions, so 1234567 shows as 1 234 567.
		label.text = decimal.Parse(_dataModel.Account.Cash.ToString()).ToString("# ### ### ##0").Trim();
		_dataModel.Account.CashChangedEvent += OnCashChanged;
	}


	private void OnCashChanged(ObscuredInt cash, int delta)
	{
		if (delta < 0)
			NGUITools.PlaySound(cashSpendClip, 1, 1);
		else if (delta > 0)
			NGUITools.PlaySound(cashAddedClip, 1, 1);

		label.text = cash.ToString("# ### ### ##0").Trim();
	}

	private void OnDestroy()
	{
		if (_dataModel == null) return;
		_dataModel.Account.CashChangedEvent -= OnCashChanged;
	}
}
