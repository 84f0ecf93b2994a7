/*
 * Shows a window that offers to cover a cash shortfall with gold, and grants goods when a platform
 * billing callback reports a result code. Show goes through the static instance set in Awake to
 * ShowAndCalc. ShowAndCalc stores the callbacks and amount, derives the gold cost and sends
 * ShowWindow to the same object. Buy first tries to pay from the account's gold; when that fails
 * on Android it calls a Java billing method with a code chosen from the cost. OnBillingResult
 * takes the result string and, for each code it knows, adds gold, cash or a car and saves
 * PlayerPrefs flags. The window must be shown before Buy, so that cost and needCash hold the
 * current request.
 */
using UnityEngine;
using System.Linq;
using DataModel.DataSpace;
using System;
using Logic;

public class MECashToGoldWindow : MonoBehaviour 
{

	public UILabel text;
	public GameObject BWM6;
	public GameObject FengFly;
	public GameObject GI;
	public GameObject GI2;
	public static string time;

	/// <summary>
	/// Gold price of the current request, set in ShowAndCalc; it stays zero until the window is
	/// first shown, and Buy does nothing while it is zero.
	/// </summary>
	private int cost;
	private int needCash;
	private System.Action onOk;
	private System.Action onCancel;
	
	/// <summary>
	/// OnBillingResult overwrites this with the id of the pack that matches the result code before
	/// it starts the purchase.
	/// </summary>
	public string inappItemID = "com.obredor.roadsmashwip.200goldcoins";
	/// <summary>
	/// Code passed to the Java getFee call; being static, it keeps whatever Buy last chose, and
	/// starts as "000".
	/// </summary>
	public static string cid = "000";

	/// <summary>
	/// Set in Awake; Show throws a NullReferenceException if no instance has woken yet.
	/// </summary>
	private static MECashToGoldWindow instance;

	public DataModel.DataSpace.CarId carId;

	public void Awake()
	{
		instance = this;
	}

	public static void Show(int needCash, System.Action onOk, System.Action onCancel = null)
	{
		instance.ShowAndCalc(needCash, onOk, onCancel);
	}

	public void ShowAndCalc(int needCash, System.Action onOk, System.Action onCancel = null)
	{
		MEStatistic.Shop.NoCash(Application.loadedLevelName, needCash);
		gameObject.SetActive(true);
		this.onOk = onOk;
		this.onCancel = onCancel;
		this.needCash = needCash;
		// One gold per started 1000 cash, rounded up: needCash 2500 gives 2.5, which becomes 3,
		// and 3000 gives exactly 3.
		this.cost = Mathf.CeilToInt(this.needCash / 1000f);
		// A zero or negative needCash gives a cost of 0 or less (-500 gives -0.5, rounded up to
		// 0), so the cost is raised to 1 and is never free.
		if(cost <= 0)
			cost = 1;

		// The localized format gets the cash amount as {0} and the gold cost as {1}.
		this.text.text = string.Format(Localization.Localize("BuyCashText"), this.needCash, cost);

		// DontRequireReceiver keeps this from failing when no component on the object handles
		// ShowWindow.
		gameObject.SendMessage("ShowWindow", SendMessageOptions.DontRequireReceiver);
	}

	/// <summary>
	/// Runs the cancel callback only if Show was given one.
	/// </summary>
	public void HideWindowMessage()
	{
		if(onCancel != null)
			onCancel();
	}

	/// <summary>
	/// Succeeds only when gold covers cost; with gold 2 and cost 3 it returns false and changes
	/// nothing.
	/// </summary>
	private bool Buy_INTERNAL()
	{
		if(DataOwnerSample.DataModel.Account.Gold >= cost)
		{
			MEStatistic.Shop.BuyCash(Application.loadedLevelName, needCash);

			DataOwnerSample.DataModel.Account.AddGold(-cost);
			DataOwnerSample.DataModel.Account.AddCash(needCash);

			// onOk runs after the gold and cash changes, so it sees the new balances.
			if(onOk != null)
				onOk();

			gameObject.SendMessage("HideWindow", SendMessageOptions.DontRequireReceiver);

			return true;
		}
		return false;
	}
	
	/// <summary>
	/// The codes differ, so at most one branch runs per call, and an unknown code does nothing.
	/// Codes 000 to 003 record a pack as the current purchase, start its purchase and add its gold
	/// at once.
	/// </summary>
	public void OnBillingResult(string result)
	{
		if(result == "000")
		{
			
			inappItemID = "com.roadsmash.usd2";
			
			// Single throws unless exactly one gold pack has this id.
			MoneyManager.Instance.currentPurchase = DataOwnerSample.DataModel.GoldPacks.Items.Single(pack => pack.Id == inappItemID).Id;
			Unibiller.initiatePurchase(inappItemID);
			DataOwnerSample.DataModel.Account.AddGold(DataOwnerSample.DataModel.GoldPacks.Items.Single(pack => pack.Id == inappItemID).Value);
		}
		if(result == "001")
		{
			
			inappItemID = "com.roadsmash.usd4";
			MoneyManager.Instance.currentPurchase = DataOwnerSample.DataModel.GoldPacks.Items.Single(pack => pack.Id == inappItemID).Id;
			Unibiller.initiatePurchase(inappItemID);
			DataOwnerSample.DataModel.Account.AddGold(DataOwnerSample.DataModel.GoldPacks.Items.Single(pack => pack.Id == inappItemID).Value);
		}
		if(result == "002")
		{
			
			inappItemID = "com.roadsmash.usd10";
			MoneyManager.Instance.currentPurchase = DataOwnerSample.DataModel.GoldPacks.Items.Single(pack => pack.Id == inappItemID).Id;
			Unibiller.initiatePurchase(inappItemID);
			DataOwnerSample.DataModel.Account.AddGold(DataOwnerSample.DataModel.GoldPacks.Items.Single(pack => pack.Id == inappItemID).Value);
		}
		if(result == "003")
		{
			
			inappItemID = "com.roadsmash.usd40";
			MoneyManager.Instance.currentPurchase = DataOwnerSample.DataModel.GoldPacks.Items.Single(pack => pack.Id == inappItemID).Id;
			Unibiller.initiatePurchase(inappItemID);
			DataOwnerSample.DataModel.Account.AddGold(DataOwnerSample.DataModel.GoldPacks.Items.Single(pack => pack.Id == inappItemID).Value);
		}
		if(result == "004")
		{
			// Saving FuFeiScreess keeps jihuo true on later frames, because JiHuo's Update checks
			// only whether that key exists.
			JiHuo.jihuo=true;
			PlayerPrefs.SetInt("FuFeiScreess",1);
			GameObject FuFeiJi = GameObject.Find("FuFeiJiSuo");
			if(FuFeiJi)
			{
				
				FuFeiJi.SetActive(false);
			}

			CarClass carClass = DataOwnerSample.DataModel.CarShop.GetCarClass(CarId.Bmw_Z4);
			string matName="Deep_blue";
			// FirstOrDefault gives the enum's default value when no name matches matName, ignoring
			// case.
			ColorId colorId = System.Enum.GetValues(typeof(ColorId)).Cast<ColorId>().FirstOrDefault( itemId => itemId.ToString().ToLower() == matName.ToLower() );

			DataModel.ICar carRes = null;
			DataOwnerSample.DataModel.CarShop.AwardCarRenbemex(carClass.CarId,colorId, out carRes);

		}

		if(result == "005")
		{
			PlayerPrefs.SetInt("BW",2);
			CarClass carClass = DataOwnerSample.DataModel.CarShop.GetCarClass(CarId.Bmw_6);

			
			string matName="Deep_blue";
			ColorId colorId = System.Enum.GetValues(typeof(ColorId)).Cast<ColorId>().FirstOrDefault( itemId => itemId.ToString().ToLower() == matName.ToLower() );
			DataModel.ICar carRes = null;

			DataOwnerSample.DataModel.CarShop.AwardCarRenbemex(carClass.CarId,colorId, out carRes);
			// This pack supplies only its gold value; unlike codes 000 to 003, no purchase is
			// started.
			DataOwnerSample.DataModel.Account.AddGold(DataOwnerSample.DataModel.GoldPacks.Items.Single(pack => pack.Id == "com.roadsmash.usdS").Value);
			PlayerPrefs.SetInt("BWM",1);
			BWM6.SetActive(false);
		}
		if(result == "006")
		{
			PlayerPrefs.SetInt("fengshen",2);
			CarClass carClass = DataOwnerSample.DataModel.CarShop.GetCarClass(CarId.Pagani_Huayra);
			
			string matName="Deep_blue";
			ColorId colorId = System.Enum.GetValues(typeof(ColorId)).Cast<ColorId>().FirstOrDefault( itemId => itemId.ToString().ToLower() == matName.ToLower() );
			DataModel.ICar carRes = null;

			DataOwnerSample.DataModel.CarShop.AwardCarRenbemex(carClass.CarId,colorId, out carRes);
			PlayerPrefs.SetInt("BWM",2);
			FengFly.SetActive(false);
		}
		if(result == "007")
		{
			// Setting gift to 1 later stops renbemex from showing its gift object.
			GI.SetActive(false);
			GI2.SetActive(false);
			CarClass carClass = DataOwnerSample.DataModel.CarShop.GetCarClass(CarId.Kenigsegg);
			
			string matName="Deep_blue";
			ColorId colorId = System.Enum.GetValues(typeof(ColorId)).Cast<ColorId>().FirstOrDefault( itemId => itemId.ToString().ToLower() == matName.ToLower() );
			DataModel.ICar carRes = null;

			DataOwnerSample.DataModel.CarShop.AwardCarRenbemex(carClass.CarId,colorId, out carRes);
			DataOwnerSample.DataModel.Account.AddCash(150000);
			DataOwnerSample.DataModel.Account.AddGold(DataOwnerSample.DataModel.GoldPacks.Items.Single(pack => pack.Id == "com.roadsmash.usd").Value);
			PlayerPrefs.SetInt("gift",1);
		}
		if(result == "008")
		{
			// Same award as code 005, but with no gold and BWM6 left visible.
			PlayerPrefs.SetInt("BW",2);
			CarClass carClass = DataOwnerSample.DataModel.CarShop.GetCarClass(CarId.Bmw_6);
			
			string matName="Deep_blue";
			ColorId colorId = System.Enum.GetValues(typeof(ColorId)).Cast<ColorId>().FirstOrDefault( itemId => itemId.ToString().ToLower() == matName.ToLower() );
			DataModel.ICar carRes = null;
			
			DataOwnerSample.DataModel.CarShop.AwardCarRenbemex(carClass.CarId,colorId, out carRes);
			PlayerPrefs.SetInt("BWM",1);
		}

	}
	
	public void Buy()
	{
		// Picks cid by cost bracket: 500 gives "000", 1000 gives "001", 2500 gives "002" and 5000
		// gives "003". Above 6500, cid keeps its previous value.
		if(cost > 0)
		{
			Debug.LogError(cost);
			if(cost <= 600){
				cid = "000";
			}else if(cost <= 1200){
				cid = "001";
			}else if(cost <= 3000){
				cid = "002";
			}else if(cost <= 6500){
				cid = "003";
			}

			// Buy_INTERNAL runs first on every platform, so the Java call is made only when gold
			// was short on Android.
			if(!Buy_INTERNAL() && Application.platform == RuntimePlatform.Android)
			{
				using (AndroidJavaClass ajc = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
				{
					using (AndroidJavaObject currentActivity = ajc.GetStatic<AndroidJavaObject>("currentActivity"))
					{
						AndroidJavaClass jc = new AndroidJavaClass("org.renbemex.MainActivity.IFee");
						jc.CallStatic("getFee", currentActivity, cid, "1-Button200");
					}
				}
			
			}
		}
	}
}
