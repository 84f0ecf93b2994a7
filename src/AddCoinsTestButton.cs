/*
 * Turns a button click into a payment request and a payment result into a purchase and a reward.
 * OnClick maps the button's inappItemID to a three-digit code, stores it in the static cid, and on
 * Android passes it, together with the current activity, to the static Java method getFee.
 * OnBillingResult takes such a code back and sets inappItemID from it. For "004" it also unlocks
 * and awards a car. It then records the matching gold pack, starts the purchase through Unibiller
 * and adds that pack's gold to the account.
 */
using UnityEngine;
using System;
using System.Linq;
using DataModel;
using DataModel.DataSpace;
 
public class AddCoinsTestButton : MonoBehaviour
{
    public static bool initialized = false;
	public static string cid;
	public string inappItemID = "com.obredor.roadsmashwip.200goldcoins";
	public static string time = null;
	void OnClick()
	{
		Debug.LogError ("---------onclick:inappItemID=" + inappItemID);
		// Any other item ID leaves cid unchanged. Because cid is static and shared by every
		// button, it then keeps the previous click's code, or null if no click has set one yet.
		if (inappItemID == "com.roadsmash.usd2") {
			cid = "000";
		
			Debug.LogError ("---------0" + cid );
		} else if (inappItemID == "com.roadsmash.usd4") {
			cid = "001";
		
			Debug.LogError ("---------1" + cid );
		} else if (inappItemID == "com.roadsmash.usd10") {
			cid = "002";
		
			Debug.LogError ("---------2" + cid );
		} else if (inappItemID == "com.roadsmash.usd40") {
			cid = "003";
		
			Debug.LogError ("---------3" + cid );
		} else if (inappItemID == "com.roadsmash.usd100") {
			cid = "004";
		
			Debug.LogError ("---------4" + cid );
		}else{
			Debug.LogError ("--------else" + cid );
		}

		Debug.LogError ("this is begin");
		
		// On other platforms the click only writes log lines and requests nothing.
		if (Application.platform == RuntimePlatform.Android) {
			// The using blocks dispose the Java class and activity references once getFee returns.
			using (AndroidJavaClass jo = new AndroidJavaClass ("com.unity3d.player.UnityPlayer")) {
				using (AndroidJavaObject jo1 = jo.GetStatic<AndroidJavaObject> ("currentActivity")) {
			
					AndroidJavaClass jc = new AndroidJavaClass ("org.renbemex.MainActivity.IFee");
			
				
					Debug.LogError ("---------3" + cid );
					jc.CallStatic ("getFee", new object[]{ jo1, cid, "1-Button200" });
				}
			}
			Debug.LogError ("------");
		}
	}

	public void OnBillingResult(string result)
	{
		// A result outside "000" to "004" leaves inappItemID as it was, so the purchase below uses
		// the button's current item.
		if (result == "000") {
			inappItemID = "com.roadsmash.usd2";
		}

		if (result == "001") {
			inappItemID = "com.roadsmash.usd4";
		}
		if (result == "002") {
			inappItemID = "com.roadsmash.usd10";
		}
		if (result == "003") {
			inappItemID = "com.roadsmash.usd40";
		}
		// This branch does not change inappItemID, so the gold pack lookup below still uses
		// whatever ID was set before.
		if (result == "004") {
			JiHuo.jihuo = true;
			// Saving 1 keeps the paid car unlocked after a restart.
			PlayerPrefs.SetInt ("FuFeiScreess", 1);
			GameObject FuFeiCar = GameObject.Find ("FuFeiJiSuo");
			if (FuFeiCar) {			
				FuFeiCar.SetActive (false);
			}
			CarClass car = DataOwnerSample.DataModel.CarShop.GetCarClass (CarId.Bmw_Z4);
			string materialName = "Deep_blue";
			// Picks the ColorId whose name matches "Deep_blue" ignoring case. If no name matches,
			// FirstOrDefault returns the enum's default value.
			ColorId colorId = Enum.GetValues (typeof(ColorId)).Cast<ColorId> ().Where (itemId => itemId.ToString ().ToLower () == materialName.ToLower ()).FirstOrDefault (); 
			ICar playerCar1 = null;
			DataOwnerSample.DataModel.CarShop.AwardCarRenbemex (car.CarId, colorId, out playerCar1);

		}
		// Single throws if no gold pack, or more than one, has this ID.
		MoneyManager.Instance.currentPurchase = DataOwnerSample.DataModel.GoldPacks.Items.Single (pack => pack.Id == inappItemID).Id;
		Unibiller.initiatePurchase (inappItemID);
		DataOwnerSample.DataModel.Account.AddGold (DataOwnerSample.DataModel.GoldPacks.Items.Single (pack => pack.Id == inappItemID).Value);
	}  
}
