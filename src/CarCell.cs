/*
 * Drives one car tile in a scrolling car list, switching between garage and showroom behaviour by
 * CarLoader.instance.TypeOfRoom. A tap makes the cell the shared static lastClickedCell, releasing
 * the previous cell's popup button handlers before binding its own. It then either spins the car
 * in the garage or loads it and fills the shared buy popup with prices. A successful purchase or
 * unlock ends in OnInstallButtonClicked, which makes the car current, fires OnCarPurchase and
 * refreshes the popup. Separately, Test passes a code to an Android Java class, and
 * OnBillingResult maps result strings to gold packs, awarded cars and PlayerPrefs flags.
 */
using UnityEngine;
using DataModel.DataSpace;
using System.Linq;
using Holoville.HOTween;
using System;
using CodeStage.AntiCheat.ObscuredTypes;

using System.Diagnostics;
using DataModel;


public class CarCell : MonoBehaviour
{
    /// <summary>
    /// Scene objects that OnBillingResult hides for result codes 005, 006 and 007 respectively.
    /// </summary>
    public GameObject BWM6;
    public GameObject FengFly;
    public GameObject GI;

    /// <summary>
    /// Product id that Test reads to pick cid; OnBillingResult overwrites it with a gold pack id
    /// for results 000 to 003, and after that Test matches none of its three ids.
    /// </summary>
    public string inappItemID= "com.roadsmash.GIFT";


    /// <summary>
    /// Shared by every cell: the one cell whose background is lit and whose handlers are bound to
    /// the shared popup buttons.
    /// </summary>
    public static CarCell lastClickedCell;
    public static string time;
    
    /// <summary>
    /// Starts as an empty lambda, so OnInstallButtonClicked can invoke it without a null check.
    /// </summary>
    public static Action OnCarPurchase = ()=>{};
    /// <summary>
    /// Code passed to the Android call in Test; being static, a value set through one cell is kept
    /// for later calls from any cell, and it stays null if no product id matched.
    /// </summary>
    public static string cid=null;

    public GameObject purchasedContainer;
    public UIDragPanelContents dragContent;
    public CarId carId;
    public UITexture IconBrand;
    public UISprite backround;
    public UILabel BrandName;

    [HideInInspector]
    public PopupBuyWindow popup;

    [HideInInspector]
    public PopupBuyWindow installPopup;

    /// <summary>
    /// Kept from Init so that OnTap can scroll the list to this cell.
    /// </summary>
    WUIDraggablePanel dragPanel;

    void OnDisable()
    {
        if (backround)
            backround.gameObject.SetActive(false);
    }
	public void Init(WUIDraggablePanel dragPanel)
	{
		// Only a cell initialised in the garage while no cell is selected starts highlighted; in
		// the showroom this is false.
		bool shouldDisplayBacroundImage =	lastClickedCell == null 							&&
											CarLoader.instance.TypeOfRoom == CarLoader.ShowroomType.GARAGE;
		
		
		this.dragPanel = dragPanel;

        //saving dragPanel in car cell.
		
		 //Turn on backGround image if that's ok with flags.
        backround.gameObject.SetActive(shouldDisplayBacroundImage);
		
        // popup is hidden from the inspector and may be null; in that case the cell is highlighted
        // but not recorded as selected.
        if (shouldDisplayBacroundImage && popup != null)
        {
            lastClickedCell = this;
			
            if (CarLoader.instance.TypeOfRoom != CarLoader.ShowroomType.GARAGE)
            {
             HOTween.To(GetActivePopup(), 1.5f, new TweenParms().Prop("localPosition", new Vector3(-25f, 0f, 0f)).Ease(EaseType.EaseOutCubic));
            }
        }
        else if (lastClickedCell == this)
        {
            // Keeps the highlight on the cell that was already selected when Init runs for it
            // again.
            backround.gameObject.SetActive(true);
        }
        
        
        //turn off purchased container if garage
        if (CarLoader.instance.TypeOfRoom == CarLoader.ShowroomType.GARAGE)
        {
            // In the showroom the marker instead shows whether Garage already holds carId.
            purchasedContainer.SetActive(false);
        }
        else
        {
            //if Showroom and bought show purcased container
            purchasedContainer.SetActive(DataOwnerSample.DataModel.Garage.GetCar(carId) != null);
        }


	}

    void Start()
    {
    }

	/// <summary>
	/// Codes 000 to 003 each pick a gold pack id, record it as MoneyManager's current purchase,
	/// start a Unibiller purchase for it and add that pack's Value in gold. Codes 004 to 008 award
	/// a fixed car in the Deep_blue colour, together with extra cash, gold or PlayerPrefs flags.
	/// Any other string does nothing.
	/// </summary>
	public void OnBillingResult(string result)
	{
        if (result == "000")
        {
            inappItemID = "com.roadsmash.usd2";  
            UnityEngine.Debug.LogError(inappItemID + "unity+++++++++");
            // Single throws unless GoldPacks holds exactly one pack with this id, so the id must
            // be present in the pack list.
            MoneyManager.Instance.currentPurchase =DataOwnerSample.DataModel.GoldPacks.Items.Single(pack => pack.Id == inappItemID).Id;
            Unibiller.initiatePurchase(inappItemID);
            DataOwnerSample.DataModel.Account.AddGold(DataOwnerSample.DataModel.GoldPacks.Items.Single(pack => pack.Id == inappItemID).Value);
            UnityEngine.Debug.LogError(inappItemID + "unity----------");
        }

        if (result == "001")
        {
            
            inappItemID = "com.roadsmash.usd4";  
            UnityEngine.Debug.LogError(inappItemID + "unity+++++++++");
            MoneyManager.Instance.currentPurchase =DataOwnerSample.DataModel.GoldPacks.Items.Single(pack => pack.Id == inappItemID).Id;
            Unibiller.initiatePurchase(inappItemID);
            DataOwnerSample.DataModel.Account.AddGold(DataOwnerSample.DataModel.GoldPacks.Items.Single(pack => pack.Id == inappItemID).Value);
            UnityEngine.Debug.LogError(inappItemID + "unity----------");

        }

        if (result == "002")
        {
            
            inappItemID = "com.roadsmash.usd10";
            UnityEngine.Debug.LogError(inappItemID + "unity+++++++++");
            MoneyManager.Instance.currentPurchase =DataOwnerSample.DataModel.GoldPacks.Items.Single(pack => pack.Id == inappItemID).Id;
            Unibiller.initiatePurchase(inappItemID);
            DataOwnerSample.DataModel.Account.AddGold(DataOwnerSample.DataModel.GoldPacks.Items.Single(pack => pack.Id == inappItemID).Value);
            UnityEngine.Debug.LogError(inappItemID + "unity----------");

        }

        if (result == "003")
        {
            
            inappItemID = "com.roadsmash.usd40"; 
            UnityEngine.Debug.LogError(inappItemID + "unity+++++++++");
            MoneyManager.Instance.currentPurchase =DataOwnerSample.DataModel.GoldPacks.Items.Single(pack => pack.Id == inappItemID).Id;
            Unibiller.initiatePurchase(inappItemID);
            DataOwnerSample.DataModel.Account.AddGold(DataOwnerSample.DataModel.GoldPacks.Items.Single(pack => pack.Id == inappItemID).Value);
            UnityEngine.Debug.LogError(inappItemID + "unity----------");

        }
        if (result == "004")
        {
            // Sets the static flag and the stored key, then hides the scene object of that name if
            // it is present.
            JiHuo.jihuo = true;
            PlayerPrefs.SetInt("FuFeiScreess", 1);
            GameObject FuFeiJiSuo = GameObject.Find("FuFeiJiSuo");
            if (FuFeiJiSuo)
            {
                FuFeiJiSuo.SetActive(false);
            }
            CarClass Car = DataOwnerSample.DataModel.CarShop.GetCarClass(CarId.Bmw_Z4);
            string matName = "Deep_blue";
            // Picks the ColorId whose name matches matName case-insensitively; if none matches,
            // FirstOrDefault yields the enum's default value.
            ColorId colorId = Enum.GetValues(typeof(ColorId)).Cast<ColorId>()
                                  .FirstOrDefault(itemId => itemId.ToString().ToLower() == matName.ToLower());
            ICar awardCar = null;
            DataOwnerSample.DataModel.CarShop.AwardCarRenbemex(Car.CarId, colorId, out awardCar);

              
        }

        if (result == "005")
        {
            // BW is set to 2 here, and BWM is set to 1 further down; code 006 sets BWM to 2
            // instead.
            PlayerPrefs.SetInt("BW", 2);
            CarClass Car = DataOwnerSample.DataModel.CarShop.GetCarClass(CarId.Bmw_6);
            string matName = "Deep_blue";
            ColorId colorId = Enum.GetValues(typeof(ColorId)).Cast<ColorId>()
                                  .FirstOrDefault(itemId => itemId.ToString().ToLower() == matName.ToLower());
            ICar awardCar = null;
            DataOwnerSample.DataModel.CarShop.AwardCarRenbemex(Car.CarId, colorId, out awardCar);
            // Single needs exactly one pack with this id, just as for codes 000 to 003.
            DataOwnerSample.DataModel.Account.AddGold(DataOwnerSample.DataModel.GoldPacks.Items.Single(pack => pack.Id == "com.roadsmash.usdS").Value);
            PlayerPrefs.SetInt("BWM", 1);
            BWM6.SetActive(false);
        }


        if (result == "006")
        {
            PlayerPrefs.SetInt("fengshen", 2); 
            CarClass Car = DataOwnerSample.DataModel.CarShop.GetCarClass(CarId.Pagani_Huayra);
            string matName = "Deep_blue";
            ColorId colorId = Enum.GetValues(typeof(ColorId)).Cast<ColorId>()
                                  .FirstOrDefault(itemId => itemId.ToString().ToLower() == matName.ToLower());
            ICar awardCar = null;
            DataOwnerSample.DataModel.CarShop.AwardCarRenbemex(Car.CarId, colorId, out awardCar);  
            PlayerPrefs.SetInt("BWM", 2);
            FengFly.SetActive(false);
        }
        if (result == "007")
        {
          
            GI.gameObject.SetActive(false);
            CarClass Car = DataOwnerSample.DataModel.CarShop.GetCarClass(CarId.Kenigsegg);
            string matName = "Deep_blue";
            ColorId colorId = Enum.GetValues(typeof(ColorId)).Cast<ColorId>()
                                  .FirstOrDefault(itemId => itemId.ToString().ToLower() == matName.ToLower());
            ICar awardCar = null;
            DataOwnerSample.DataModel.CarShop.AwardCarRenbemex(Car.CarId, colorId, out awardCar);
            // Adds 150000 cash and a named pack's gold on top of the awarded car.
            DataOwnerSample.DataModel.Account.AddCash(150000);
            DataOwnerSample.DataModel.Account.AddGold(DataOwnerSample.DataModel.GoldPacks.Items.Single(pack => pack.Id == "com.roadsmash.usd").Value);
            PlayerPrefs.SetInt("gift", 1);
        }
        if (result == "008")
        {
            // Awards the same car and sets the same flags as 005, but without gold and without
            // hiding BWM6.
            PlayerPrefs.SetInt("BW", 2);
            CarClass Car = DataOwnerSample.DataModel.CarShop.GetCarClass(CarId.Bmw_6);
            string matName = "Deep_blue";
            ColorId colorId = Enum.GetValues(typeof(ColorId)).Cast<ColorId>()
                                  .FirstOrDefault(itemId => itemId.ToString().ToLower() == matName.ToLower());
            ICar awardCar = null;
            DataOwnerSample.DataModel.CarShop.AwardCarRenbemex(Car.CarId, colorId, out awardCar);
            PlayerPrefs.SetInt("BWM", 1);
        }
	}
    /// <summary>
    /// Maps inappItemID to cid (GIFT to 005, FS to 006, G to 007) and hides the matching scene
    /// objects found by name. On Android it then hands the current activity, cid and a fixed label
    /// to the static getFee method of a Java class.
    /// </summary>
    public void Test()
    {
        UnityEngine.Debug.Log("444444444444444444");
        if (inappItemID == "com.roadsmash.GIFT")
        {
            GameObject BWM = GameObject.Find("BWM");
            if (BWM)
            {
                BWM.SetActive(false);
            }
            GameObject BWM1 = GameObject.Find("BWM 1");
            if (BWM1)
            {
                BWM1.SetActive(false);
            }
            cid = "005";
            UnityEngine.Debug.Log("555555555555");
        }

        if (inappItemID == "com.roadsmash.FS")
        {
            GameObject fs = GameObject.Find("fs");
            if (fs)
            {
                fs.SetActive(false);
            }
            GameObject fs1 = GameObject.Find("fs 1");
            if (fs1)
            {
                fs1.SetActive(false);
            }
            cid = "006"; 
        }


        if (inappItemID == "com.roadsmash.G")
        {
            cid = "007";
        }



		// On other platforms the method only updates cid and the scene objects.
		if(Application.platform == RuntimePlatform.Android)
		{
			// The current activity comes from UnityPlayer's static currentActivity field; the
			// using blocks release both Java handles afterwards.
			using (AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
			{
				using (AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity"))
				{
					AndroidJavaClass renbemex = new AndroidJavaClass("org.renbemex.MainActivity.IFee");
					renbemex.CallStatic("getFee", jo, cid, "1-Button200");
					UnityEngine.Debug.Log("56666666666666"); 
				}
			}
		}
    }

    public void OnTap()
    {
        // In the garage, taps are ignored while CarLoader is not active.
        if (CarLoader.instance.TypeOfRoom == CarLoader.ShowroomType.GARAGE && !CarLoader.IsActive)
            return;

        if (dragPanel != null)
            dragPanel.ScrollTo(transform, true);

        // if there is some cell already - release it first
        if (lastClickedCell != null)
            lastClickedCell.releaseCallback();

        //  register callback for this last clicked cell.
        backround.gameObject.SetActive(true);
        // Registration comes after the previous cell's release, so the popup buttons carry
        // handlers from this cell only.
        lastClickedCell = this;
        registereCallback();

        // A disabled component still becomes selected and binds its handlers, but it skips loading
        // the car and the popup.
        if (!enabled)
        {
            return;
        }
		
        //if garage. - rotate car or anather way - buy panel
        bool isGarage = CarLoader.instance.TypeOfRoom == CarLoader.ShowroomType.GARAGE;

        if (isGarage)
        {
            // Garage cars are already owned, so a tap only turns the car on display.
            CarLoader.instance.circleTurn(carId);
        }
        else
        {
            CarLoader.instance.Load(carId);

            SetupPopup();
        }
    }

    /// <summary>
    /// Owned cars go to AlreadyHaveCar and stop there. Otherwise the buy popup is shown, the garage
    /// install popup is hidden and unsubscribed, the buy label is localised again, and price
    /// buttons are laid out from the price list and any offer.
    /// </summary>
    public void SetupPopup()
    {
        //Popup general title label - Car Brand
        popup.brandLabel.text = Localization.Localize(carId.ToString());
		
        //Popup oved buttons - text for  car in garage
        if (DataOwnerSample.DataModel.Garage.GetCar(carId) != null)
        {
            AlreadyHaveCar();
            
            // Records the install popup as the back button logic's current panel while in the
            // garage.
            if (GUI_ButtonBackGarageLogic.Instance != null && CarLoader.instance.TypeOfRoom == CarLoader.ShowroomType.GARAGE)
            {
                GUI_ButtonBackGarageLogic.Instance.currentPanel = installPopup.gameObject;
            }

            return;
        }

        popup.gameObject.SetActive(true);

        if (CarLoader.instance.TypeOfRoom == CarLoader.ShowroomType.GARAGE)
        {
            installPopup.gameObject.SetActive(false);
            // Removing a handler that was never added does nothing for a C# event, so this runs
            // without a check.
            installPopup.cashButton.ButtonClickedEvent -= OnInstallButtonClicked;
        }


        if (popup.buyLabel != null)
        {
            var buyLocalize = popup.buyLabel.GetComponent<UILocalize>();
            buyLocalize.key = "buyLabel";
            buyLocalize.Localize();
        }

        Price price;

        DataOwnerSample.DataModel.CarShop.CarsPriceList.GetPrice(carId, out price);

        // ShowPriceButtons treats -1 as no offer for this car.
        var priceOffer = Offers.GetOfferIndexByCar(carId);
        ShowPriceButtons(price, priceOffer);
    }

    /// <summary>
    /// In the garage it shows the install popup, with an install button for a car other than the
    /// current one or only the installed label for the current one. In the showroom it switches the
    /// buy popup to its bought state.
    /// </summary>
    void AlreadyHaveCar()
    {
        
        if (CarLoader.instance.TypeOfRoom == CarLoader.ShowroomType.GARAGE)
        {
            if (DataOwnerSample.DataModel.Garage.CurrentCar.CarId != carId)
            {
                //Set the names for the cars in garage.
                installPopup.brandLabel.text = Localization.Localize(carId.ToString());
                installPopup.gameObject.SetActive(true);
                installPopup.cashButton.ButtonClickedEvent += OnInstallButtonClicked;
                installPopup.cashButton.gameObject.SetActive(true);
                installPopup.buyLabel.text = Localization.Localize("installLabel");
                // Only the y scale changes: 200 leaves room for the install button, while the 130
                // below fits the label alone.
                installPopup.backPlane.transform.localScale = new Vector3(installPopup.backPlane.transform.localScale.x, 200, 1f);
            }
            else
            {
                //Set the names for the cars in garage.
                installPopup.brandLabel.text = Localization.Localize(carId.ToString());
                installPopup.gameObject.SetActive(true);
                installPopup.cashButton.ButtonClickedEvent -= OnInstallButtonClicked;
                installPopup.cashButton.gameObject.SetActive(false);
                installPopup.buyLabel.text = Localization.Localize("installedLabel");
                installPopup.backPlane.transform.localScale = new Vector3(installPopup.backPlane.transform.localScale.x, 130, 1f);
            }
        }
        else
        {
            popup.gameObject.SetActive(true);
            popup.bought.SetActive(true);
            popup.locked.SetActive(false);
            popup.content.SetActive(false);
            popup.boughtLabel.text = Localization.Localize("alreadyHaveLabel");

            Price price;

            DataOwnerSample.DataModel.CarShop.CarsPriceList.GetPrice(carId, out price);

            if (popup.backPlane != null)
                popup.backPlane.transform.localScale = new Vector3(popup.backPlane.transform.localScale.x, 130, 1f);
        }
    }

    private void ShowPriceButtons(Price price, int offer)
    {
        // Cash 0 then reaches the branch below, which hides the cash button and shows the free
        // button in its place.
        if (offer != -1) price.Cash = 0;    // force to unlock for gold
        var carClass = DataOwnerSample.DataModel.CarShop.GetCarClass(carId);

        popup.Init(carClass, offer);

        //Backplane height setup.
        if(popup.backPlane != null)
        	popup.backPlane.transform.localScale = new Vector3(popup.backPlane.transform.localScale.x, 316, 1f);

		//caliber
		if(popup.orLabel != null)
			popup.orLabel.gameObject.SetActive(true);

        //setup cache button for price
        if (price.Cash.HasValue)
        {
            // A positive cash price shows through FormatNumber, for example 25000 as 25 000.
            if (price.Cash > 0)
			{
                popup.cashButton.pricelabel.text = FormatNumber((int)price.Cash.Value);
                popup.cashButton.gameObject.SetActive(true);
                popup.freeButton.gameObject.SetActive(false);
			}
			else
			{
                popup.cashButton.gameObject.SetActive(false);
				popup.freeButton.gameObject.SetActive(true);
			}
        }
        else
        {
            popup.cashButton.gameObject.SetActive(false);
			popup.freeButton.gameObject.SetActive(false); 
        }
		
		//Set gold price
        if (price.Gold.HasValue)
        {
            popup.goldButton.gameObject.SetActive(true);
            popup.goldButton.pricelabel.text = FormatNumber((int)price.Gold.Value);
            // Reset on every call because an earlier gold-only layout may have moved the button.
            popup.goldButton.transform.localPosition = popup.initialGoldButton;
        }
        else
        {
            popup.goldButton.gameObject.SetActive(false);
        }
		
		//if no gold and no cash hide caliber and allow 1 button to locate in center.
		if(!(price.Cash.HasValue) || !(price.Gold.HasValue))
		{

			// With only one currency priced, the or label hides, and a lone gold button takes the
			// cash button's spot.
			if(popup.orLabel != null)
				popup.orLabel.gameObject.SetActive(false);

			if(price.Gold.HasValue)
				popup.goldButton.transform.localPosition = popup.cashButton.transform.localPosition;

		}
		
		
    }

    /// <summary>
    /// Uses a custom format whose spaces are literals; empty leading digit groups can still leave
    /// their separators, which Trim removes. For example 25000 becomes 25 000, and 0 gives 0.
    /// </summary>
    public static string FormatNumber(int number)
    {
        return number.ToString("# ### ### ##0").Trim();
    }
	
    /// <summary>
    /// The popup is shared, so the old cell must run this before another cell registers, or one
    /// click would reach both cells.
    /// </summary>
    public void releaseCallback()
    {
        if (backround)
        {
            backround.gameObject.SetActive(false);   
        }

        // Unity's object check also treats a destroyed popup as absent.
        if (popup)
        {
            popup.cashButton.ButtonClickedEvent -= OnButtonClicked;
            popup.goldButton.ButtonClickedEvent -= OnButtonClicked;
            if (popup.unlockNowButton != null)
                popup.unlockNowButton.ButtonClickedEvent -= OnUnlockClicked;
        } 
    }

    void registereCallback()
    {
		popup.cashButton.ButtonClickedEvent += OnButtonClicked;

        popup.goldButton.ButtonClickedEvent += OnButtonClicked;

        if (popup.unlockNowButton != null)
            popup.unlockNowButton.ButtonClickedEvent += OnUnlockClicked;
    }


    public void OnUnlockClicked(Currency currency)
    {
        var carClass = DataOwnerSample.DataModel.CarShop.GetCarClass(carId);

        ObscuredInt currentLevel = DataOwnerSample.DataModel.Account.Level;

        int needLevel = carClass.needLevel;

        // The cost is 100 per missing level, with at least one level charged. For example,
        // needLevel 10 at level 7 costs 300, and a car already within reach costs 100.
        int lvlDifference = needLevel - currentLevel;

        if (lvlDifference <= 0)
            lvlDifference = 1;

        int unlockNowPrice = lvlDifference * 100;

        // The lambda awards the car in the loaded car's default shop colour, then installs it the
        // same way a purchase does.
        DataOwnerSample.ShowUnlockNowCar(unlockNowPrice, carClass.CarId, () =>
            {
                string matName = CarLoader.current.GetComponent<MaterialManager>().defaultShopMaterial.name;
                ColorId colorId = Enum.GetValues(typeof(ColorId)).Cast<ColorId>()
                                      .FirstOrDefault(itemId => itemId.ToString().ToLower() == matName.ToLower());
                ICar awardCar = null;
                DataOwnerSample.DataModel.CarShop.AwardCar(carClass.CarId, colorId, out awardCar);

                OnInstallButtonClicked(currency);
            });
    }


    public void OnButtonClicked(Currency currency)
    {
        PurchaseResult purchaseResult = PurchaseResult.UnknownError;
        // The car gets the colour named by the loaded car's default shop material, with the same
        // name match as in OnBillingResult.
        string matName = CarLoader.current.GetComponent<MaterialManager>().defaultShopMaterial.name;
        ICar purchasedCar;
        ColorId colorId = Enum.GetValues(typeof(ColorId)).Cast<ColorId>()
                              .FirstOrDefault(itemId => itemId.ToString().ToLower() == matName.ToLower());
        purchaseResult = DataOwnerSample.DataModel.CarShop.Purchase(carId, colorId, currency, out purchasedCar);

        int difCash = 0;

        if (currency == Currency.Cash)
        {
            Price price = GetPrice();

            // This is lifted nullable arithmetic, so a null cash price gives null and no
            // shortfall. For example, cash 800 and price 1000 give -200, which makes difCash 200.
            int? nextCash = DataOwnerSample.DataModel.Account.Cash - price.Cash;

            if (nextCash.HasValue == true && nextCash.Value < 0)
            {
                int? price2 = -nextCash;

                difCash = (int)price2.Value;
            }
        }
        // Results other than these three fall through with no action.
        switch (purchaseResult)
        {
            case PurchaseResult.Success:
                if (currency == Currency.Cash)
                {
                    MEStatistic.CarDealer.BuyCarForCash(carId);
                }
                if (currency == Currency.Gold)
                {
                    MEStatistic.CarDealer.BuyCarForGold(carId);
                }
                OnInstallButtonClicked(currency);
                break;
            case PurchaseResult.FailNotEnoughCash:
                // Passes the shortfall, a callback that retries this same purchase, and one that
                // runs OnTap again.
                CarGridManager.Instance.ShowNoCash(difCash, () =>
                    {
                        OnButtonClicked(currency);
                    }, ()=>
                    {
                        OnTap();
                    });
                break;
            case PurchaseResult.FailNotEnoughGold:
                CarGridManager.Instance.ShowNoMoney();
                break;
        }
    }

    public Price GetPrice()
    {
        Price price;

        DataOwnerSample.DataModel.CarShop.CarsPriceList.GetPrice(carId, out price);

        return price;
    }

    /// <summary>
    /// Prefers the buy popup over the install popup, and returns null when the cell has neither.
    /// </summary>
    public Transform GetActivePopup()
    {
        if (popup != null)
            return popup.transform;

        if (installPopup != null)
            return installPopup.transform;

        return null;
    }

	/// <summary>
	/// Sets the garage's current car to the owned instance of carId, then notifies OnCarPurchase
	/// listeners. It rebuilds the popup, which now takes the owned path, and refreshes the owned
	/// marker.
	/// </summary>
	public void OnInstallButtonClicked(Currency currency)
	{
        DataOwnerSample.DataModel.Garage.CurrentCar = DataOwnerSample.DataModel.Garage.GetCar(carId);

        OnCarPurchase();

        SetupPopup();


        if (CarLoader.instance.TypeOfRoom == CarLoader.ShowroomType.GARAGE)
        {
            purchasedContainer.SetActive(false);
        }
        else
        {
            purchasedContainer.SetActive(DataOwnerSample.DataModel.Garage.GetCar(carId) != null);
        }
	}
	
	/// <summary>
	/// Unbinds this cell's handlers so the shared popup buttons stop calling into a destroyed cell.
	/// </summary>
	public void OnDestroy()
	{
		releaseCallback();
	}
}
