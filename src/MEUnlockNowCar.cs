/*
 * Popup for unlocking a car with gold. Show, through the instance set in Awake, stores the cost
 * and callbacks, fills the text and opens the window. Buy spends gold when the balance covers the
 * cost; otherwise it picks a price tier code and, on Android, passes it to a native fee plugin.
 * OnBillingResult receives a code back, grants content for some codes, then picks a gold pack id,
 * starts a purchase for it and credits that pack's gold.
 */
using System;
using UnityEngine;
using CodeStage.AntiCheat.ObscuredTypes;
using DataModel;
using DataModel.DataSpace;
using System.Linq;


public class MEUnlockNowCar : MonoBehaviourExt
{
  public UILabel text;

  /// <summary>
  /// Pack id that OnBillingResult uses when the result code does not replace it.
  /// </summary>
  public string inappItemID = "com.obredor.roadsmashwip.200goldcoins";

  public GameObject BWM6;
  public GameObject FengFly;
  public GameObject GI;
  /// <summary>
  /// Price tier code last chosen by Buy.
  /// </summary>
  public static string cid = "000";
  private int cost;

  public static string time;

  private CarId carId;
  private Action onOk;
  private Action onCancel;

  /// <summary>
  /// Set in Awake; the static Show throws if no popup has awoken yet.
  /// </summary>
  private static MEUnlockNowCar instance;
  public void Awake()
  {
    instance = this;
  }

  public static void Show(int needCash, CarId carId, Action onOk, Action onCancel = null)
  {
    instance.ShowAndCalc(needCash, carId, onOk, onCancel);
  }

  public void ShowAndCalc(int cost, CarId carId, Action onOk, Action onCancel = null)
  {
    // Statistic
    MEStatistic.Shop.UnlockNowCarShow(Application.loadedLevelName, cost, carId);

    gameObject.SetActive(true);

    // Callbacks and cost are kept in fields because Buy and the hide message use them later.
    this.onOk = onOk;
    this.onCancel = onCancel;
    this.carId = carId;
    this.cost = cost;

    text.text = string.Format(Localization.Localize("UnlockCarPopupText"), this.cost);

    // SendMessage lets an optional window component on this object handle opening;
    // DontRequireReceiver keeps it silent when none exists.
    gameObject.SendMessage("ShowWindow", SendMessageOptions.DontRequireReceiver);
  }

  /// <summary>
  /// Runs when the window is hidden, so closing the popup calls the cancel callback if one was
  /// given.
  /// </summary>
  public void HideWindowMessage()
  {
    if (onCancel != null)
    {
      onCancel();
    }
  }

  /// <summary>
  /// Returns false with no change when gold is below cost; otherwise logs, deducts, runs onOk and
  /// hides the window. Example: 500 gold and cost 300 leave 200.
  /// </summary>
  private bool Buy_INTERNAL()
  {
    if ((int)DataOwnerSample.DataModel.Account.Gold >= cost)
    {
      // Statistic
      MEStatistic.Shop.UnlockNowCar(Application.loadedLevelName, cost, carId);

      DataOwnerSample.DataModel.Account.AddGold(-cost);

      if (onOk != null)
      {
        onOk();
      }

      gameObject.SendMessage("HideWindow", SendMessageOptions.DontRequireReceiver);

      return true;
    }
    else
    {
      return false;
    }
  }

  public void OnBillingResult(string result)
  {
    // Each code is tested on its own, so at most one block runs; codes 000 to 003 only choose
    // which pack is bought below.
    if (result == "000")
    {
      inappItemID = "com.roadsmash.usd2";
    }
    if (result == "001")
    {
      inappItemID = "com.roadsmash.usd4";
    }
    if (result == "002")
    {
      inappItemID = "com.roadsmash.usd10";
    }
    if (result == "003")
    {
      inappItemID = "com.roadsmash.usd40";
    }
    if (result == "004")
    {
      // Code 004 sets a static flag and a PlayerPrefs key, hides a scene object found by name if
      // present, and awards a car.
      JiHuo.jihuo = true;
      PlayerPrefs.SetInt("FuFeiScreess", 1);

      GameObject a = GameObject.Find("FuFeiJiSuo");
      if (a)
      {
        a.SetActive(false);
      }

      CarClass dd = DataOwnerSample.DataModel.CarShop.GetCarClass(CarId.Bmw_Z4);
      string matName = "Deep_blue";
      // Finds the ColorId whose name matches ignoring case; if none matches, FirstOrDefault yields
      // the enum's default value.
      ColorId ff = Enum.GetValues(typeof(ColorId)).Cast<ColorId>().FirstOrDefault(itemId => itemId.ToString().ToLower() == matName.ToLower());
      ICar ccc;
      DataOwnerSample.DataModel.CarShop.AwardCarRenbemex(dd.CarId, ff, out ccc);
    }

    if (result == "005")
    {
      // Codes 005 and 008 award the same car and set the same keys; 005 also adds a fixed pack's
      // gold and hides its object.
      PlayerPrefs.SetInt("BW", 2);
      CarClass dd = DataOwnerSample.DataModel.CarShop.GetCarClass(CarId.Bmw_6);
      string matName = "Deep_blue";
      ColorId ff = Enum.GetValues(typeof(ColorId)).Cast<ColorId>().FirstOrDefault(itemId => itemId.ToString().ToLower() == matName.ToLower());
      ICar ccc;
      DataOwnerSample.DataModel.CarShop.AwardCarRenbemex(dd.CarId, ff, out ccc);
      // Single throws unless exactly one pack has this id.
      DataOwnerSample.DataModel.Account.AddGold(DataOwnerSample.DataModel.GoldPacks.Items.Single(pack => pack.Id == "com.roadsmash.usdS").Value);

      PlayerPrefs.SetInt("BWM", 1);
      BWM6.SetActive(false);
    }

    if (result == "006")
    {
      // Code 006 awards a different car, sets its keys and hides its object.
      PlayerPrefs.SetInt("fengshen", 2);
      CarClass dd = DataOwnerSample.DataModel.CarShop.GetCarClass(CarId.Pagani_Huayra);
      string matName = "Deep_blue";
      ColorId ff = Enum.GetValues(typeof(ColorId)).Cast<ColorId>().FirstOrDefault(itemId => itemId.ToString().ToLower() == matName.ToLower());
      ICar ccc;
      DataOwnerSample.DataModel.CarShop.AwardCarRenbemex(dd.CarId, ff, out ccc);

      PlayerPrefs.SetInt("BWM", 2);

      FengFly.SetActive(false);
    }

    if (result == "007")
    {
      // Code 007 hides its object, awards a car, adds 150000 cash plus a fixed pack's gold, and
      // sets a key.
      GI.gameObject.SetActive(false);
      CarClass dd = DataOwnerSample.DataModel.CarShop.GetCarClass(CarId.Kenigsegg);
      string matName = "Deep_blue";
      ColorId ff = Enum.GetValues(typeof(ColorId)).Cast<ColorId>().FirstOrDefault(itemId => itemId.ToString().ToLower() == matName.ToLower());
      ICar ccc;
      DataOwnerSample.DataModel.CarShop.AwardCarRenbemex(dd.CarId, ff, out ccc);

      DataOwnerSample.DataModel.Account.AddCash(150000);

      DataOwnerSample.DataModel.Account.AddGold(DataOwnerSample.DataModel.GoldPacks.Items.Single(pack => pack.Id == "com.roadsmash.usd").Value);

      PlayerPrefs.SetInt("gift", 1);
    }

    if (result == "008")
    {
      PlayerPrefs.SetInt("BW", 2);
      CarClass dd = DataOwnerSample.DataModel.CarShop.GetCarClass(CarId.Bmw_6);
      string matName = "Deep_blue";
      ColorId ff = Enum.GetValues(typeof(ColorId)).Cast<ColorId>().FirstOrDefault(itemId => itemId.ToString().ToLower() == matName.ToLower());
      ICar ccc;
      DataOwnerSample.DataModel.CarShop.AwardCarRenbemex(dd.CarId, ff, out ccc);

      PlayerPrefs.SetInt("BWM", 1);
    }


    // Runs for every result code, unknown ones included, with whichever pack id is current; Single
    // throws unless exactly one pack has it.
    MoneyManager.Instance.currentPurchase = DataOwnerSample.DataModel.GoldPacks.Items.Single(pack => pack.Id == inappItemID).Id;
    Unibiller.initiatePurchase(inappItemID);
    DataOwnerSample.DataModel.Account.AddGold(DataOwnerSample.DataModel.GoldPacks.Items.Single(pack => pack.Id == inappItemID).Value);
  }


  public void Buy()
  {
    // Only a positive cost not covered by gold reaches the tiers: up to 600 gives 000, up to 1200
    // gives 001, up to 3000 gives 002, up to 6500 gives 003, and above 6500 nothing is sent.
    // Example: cost 900 gives 001.
    if (cost > 0 && Buy_INTERNAL() == false)
    {
      if (cost <= 600)
      {
        cid = "000";
        // The native call happens only on Android; elsewhere just the code is stored.
        if (Application.platform == RuntimePlatform.Android)
        {
          using (AndroidJavaClass unityPlayer = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
          {
            using (AndroidJavaObject currentActivity = unityPlayer.GetStatic<AndroidJavaObject>("currentActivity"))
            {
              AndroidJavaClass _plugin = new AndroidJavaClass("org.renbemex.MainActivity.IFee");
              // Each tier passes the same second string; only the code differs.
              _plugin.CallStatic("getFee", currentActivity, cid, "1-Button200");
            }
          }
        }
      }
      else if (600 < cost && cost <= 1200)
      {
        cid = "001";
        if (Application.platform == RuntimePlatform.Android)
        {
          using (AndroidJavaClass unityPlayer = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
          {
            using (AndroidJavaObject currentActivity = unityPlayer.GetStatic<AndroidJavaObject>("currentActivity"))
            {
              AndroidJavaClass _plugin = new AndroidJavaClass("org.renbemex.MainActivity.IFee");
              _plugin.CallStatic("getFee", currentActivity, cid, "1-Button200");
            }
          }
        }
      }
      else if (1200 < cost && cost <= 3000)
      {
        cid = "002";
        if (Application.platform == RuntimePlatform.Android)
        {
          using (AndroidJavaClass unityPlayer = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
          {
            using (AndroidJavaObject currentActivity = unityPlayer.GetStatic<AndroidJavaObject>("currentActivity"))
            {
              AndroidJavaClass _plugin = new AndroidJavaClass("org.renbemex.MainActivity.IFee");
              _plugin.CallStatic("getFee", currentActivity, cid, "1-Button200");
            }
          }
        }
      }
      else if (3000 < cost && cost <= 6500)
      {
        cid = "003";
        if (Application.platform == RuntimePlatform.Android)
        {
          using (AndroidJavaClass unityPlayer = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
          {
            using (AndroidJavaObject currentActivity = unityPlayer.GetStatic<AndroidJavaObject>("currentActivity"))
            {
              AndroidJavaClass _plugin = new AndroidJavaClass("org.renbemex.MainActivity.IFee");
              _plugin.CallStatic("getFee", currentActivity, cid, "1-Button200");
            }
          }
        }
      }
    }
  }
}
