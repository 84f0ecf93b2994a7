/*
 * Fuel refill popup. Each enable reads the fuel can, hides the buttons, and starts a coroutine
 * that redraws the fuel count, respawn countdown and visible buttons every timeToUpdateFuel
 * seconds; disabling stops it. The stored counter "MEFuelRefill.count" makes the first refill
 * free. Later refills go through fuelCan.Refill and open the no-money window on failure. Closing
 * is done by sending HideWindow to the same object.
 */
using UnityEngine;
using System.Collections;
using DataModel;
using DataModel.DataSpace;
using System.Collections.Generic;

public class RefillWindow : PopupShowable
{
    public GameObject buyButton;
    public GameObject cancelButton;
    public GameObject videoButton;
    public GameObject freeButton;
    public UILabel countLabel;
    public UILabel fullFuelText;
    public UILabel fullEmptyText;
    public UILabel costLabel;
    public UILabel titleLabel;
    IFuelCan fuelCan;
    public UILabel fuelTimeLabel;
    public GameObject noMoneyWindow;
    public MEControlTime timer;

    public List<GameObject> objectsToShow;
    public List<GameObject> objectsToHide;

    void Awake() {
        // Publishes this object's MEMissionsWindow component in the static
        // MissionObserver.refillWindow.
        MissionObserver.refillWindow = GetComponent<MEMissionsWindow>();
    }


    public float timeToUpdateFuel = 1;
    // Use this for initialization
    void Start() {
        // The buy and free buttons share OnBuyClick, which chooses free or paid from the counter,
        // not from the button pressed.
        UIEventListener.Get(buyButton).onClick += OnBuyClick;
        UIEventListener.Get(freeButton).onClick += OnBuyClick;
        UIEventListener.Get(cancelButton).onClick += (go) => {
            gameObject.SendMessage("HideWindow", SendMessageOptions.DontRequireReceiver);
        };
    }

    void OnBuyClick(GameObject go) {
        // A full tank just closes the window and returns before the counter is incremented.
        if (fuelCan.Fuel == fuelCan.Tankage) { 
            gameObject.SendMessage("HideWindow", SendMessageOptions.DontRequireReceiver);
            return;
        }

        int count = CheatToolkit.GetInt("MEFuelRefill.count", 0);

        if (count == 0) {
            fuelCan.RefillFree();
            gameObject.SendMessage("HideWindow", SendMessageOptions.DontRequireReceiver);
        } else {
            var result = fuelCan.Refill();
            switch (result) {
                // Both shortfalls are reported with the refill cost before the no-money window
                // opens.
                case PurchaseResult.FailNotEnoughCash:
                case PurchaseResult.FailNotEnoughGold:
                    MEStatistic.Shop.NoGold(Application.loadedLevelName, (int)DataOwnerSample.DataModel.FuelCan.RefillCost);
                    noMoneyWindow.SetActive(true);
                    break;
                case PurchaseResult.Success:
                // Any result other than the two failures is treated as success: it is logged with
                // current gold and the window closes.
                default:
                    MEStatistic.Fuel.RefillForGold((int)(DataOwnerSample.DataModel.Account.Gold));
                    gameObject.SendMessage("HideWindow", SendMessageOptions.DontRequireReceiver);
                    break;
            }
        }
        // Incremented after every click that reaches this point, failed purchases included; the
        // first click moves 0 to 1 and ends the free refill.
        CheatToolkit.SetInt("MEFuelRefill.count", count + 1);
    }

    private void OnEnable()
    {
        Init();
    }

    /// <summary>
    /// Hides every button first; the coroutine's first pass runs inside StartCoroutine, before Init
    /// returns, and shows the right ones.
    /// </summary>
    public void Init() {
        buyButton.SetActive(false);
        cancelButton.SetActive(false);
        videoButton.SetActive(false);
        // The free button is shown and hidden through its parent object.
        freeButton.transform.parent.gameObject.SetActive(false);
        
        fuelCan = DataOwnerSample.DataModel.FuelCan;
        
        int count = CheatToolkit.GetInt("MEFuelRefill.count", 0);
        if (count == 0) {
            freeButton.transform.parent.gameObject.SetActive(true);
        } else {
            costLabel.text = string.Format(Localization.Localize("RefillFuelButton"), DataOwnerSample.DataModel.FuelCan.RefillCost.ToString());
        }

        StartCoroutine(UpdateTimer());
    }

    IEnumerator UpdateTimer() {
        while (true) {
            // Only the Minutes and Seconds parts are shown, so 1 h 05 m 03 s displays as 05:03.
            var timeSpan = fuelCan.Respawn;
            
            var minutes = timeSpan.Minutes;
            var seconds =  timeSpan.Seconds;


            // The tank counts as empty only when fuel cast to int is 0.
            ShowTime(string.Format("{0}:{1}", minutes.ToString("00"), seconds.ToString("00")), (int)fuelCan.Fuel == 0);

            yield return new WaitForSeconds(timeToUpdateFuel);
        }
    }
    
    public void ShowTime(string time, bool isFuelEmpty) {
        // objectsToHide are active while the tank is not full; objectsToShow only when it is full.
        var shouldShow = fuelCan.Fuel != fuelCan.Tankage;

        foreach (var objectToHide in objectsToHide) {
            objectToHide.SetActive(shouldShow);
        }

        foreach (var objectToShow in objectsToShow){
            objectToShow.SetActive(!shouldShow);    
        }

        

        
        countLabel.text = DataOwnerSample.DataModel.FuelCan.Fuel.ToString() + "/" + DataOwnerSample.DataModel.FuelCan.Tankage.ToString();
        timer.SetTime(time);

        if (isFuelEmpty) {
            fullEmptyText.gameObject.SetActive(true);
            fullFuelText.gameObject.SetActive(false);
            titleLabel.text = Localization.Localize("fuelNeededCaption");
            costLabel.text = string.Format(Localization.Localize("RefillFuelButton"), DataOwnerSample.DataModel.FuelCan.RefillCost.ToString());
        } else {
            fullEmptyText.gameObject.SetActive(false);
            fullFuelText.gameObject.SetActive(true);
            titleLabel.text = Localization.Localize("fuelFullCaption");
            fullFuelText.text = Localization.Localize("fuelFull");
        }


        // Empty with counter 0 shows the free button; empty with a higher counter shows buy and
        // video. A partly filled tank counts as not empty, so no refill button shows.
        if (isFuelEmpty) {
            int count = CheatToolkit.GetInt("MEFuelRefill.count", 0);
            if (count == 0) {
                freeButton.transform.parent.gameObject.SetActive(true);
                buyButton.SetActive(false);
                videoButton.SetActive(false);
            } else {
                freeButton.transform.parent.gameObject.SetActive(false);
                buyButton.SetActive(true);
                videoButton.SetActive(true);
            }
            // Cancel is only activated here; otherwise it stays as Init left it.
            cancelButton.SetActive(true);
        } else {
            freeButton.transform.parent.gameObject.SetActive(false);
            buyButton.gameObject.SetActive(false);
            videoButton.gameObject.SetActive(false);
        }
    }
    
    void OnDisable() {
        // Stops the update loop, and the next enable restarts it through Init.
        StopAllCoroutines();
    }
}
