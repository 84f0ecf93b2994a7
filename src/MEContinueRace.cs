using System;
using DataModel.DataSpace;
using UnityEngine;

/// <summary>
/// The continue-after-crash window on DataOwnerSample's continueRacePopup: a free continue or one
/// for gold. The tutorial continue is free.
/// </summary>
public class MEContinueRace : MonoBehaviourExt {

    /// <summary>
    /// Raised each time the window is shown.
    /// </summary>
    public static event Action<MEContinueRace> OnShow;

    public bool isTutorial;
    public GameObject continueButtonFree;
    public GameObject continueButtonGold;
    public GameObject cancelButton;
    public UILabel goldPriceLabel;
    public GameObject noMoneyWindow;

    private Action onContinue;
    private Action onCancel;

    /// <summary>
    /// The race stands still while the window is up, and the pause stays shut. The tutorial pieces
    /// mark each showing as tutorial in OnShow. Otherwise each bonus life of the garage's cars gives
    /// one free continue in a race; after that the race's continuation is bought for gold.
    /// </summary>
    public void ShowWindow(Action onContinue, Action onCancel) {

        this.onContinue = onContinue;
        this.onCancel = onCancel;

        this.isTutorial = false;
        if (OnShow != null) OnShow(this);

        var free = this.isTutorial || CarController.times < DataOwnerSample.DataModel.Garage.GetCarsLifes();
        this.continueButtonFree.SetActive(free);
        this.continueButtonGold.SetActive(!free);
        if (!free) {
            this.goldPriceLabel.text = CarController.continuation.ContinuationPrice.Gold.ToString();
        }

        UIEventListener.Get(this.continueButtonFree).onClick = this.OnContinueFree;
        UIEventListener.Get(this.continueButtonGold).onClick = this.OnContinueGold;
        UIEventListener.Get(this.cancelButton).onClick = this.OnCancel;

        this.gameObject.SetActive(true);
        DataOwnerSample.Instance.continueRacePopup.shown = true;
        Time.timeScale = 0f;
    }

    private void OnContinueFree(GameObject go) {
        MEStatistic.Game.ContinueFree(CarController.times);
        CarController.continuation.ContinueFree();
        this.Close(this.onContinue);
    }

    /// <summary>
    /// The price is read before the purchase, which may raise it for the next continue.
    /// </summary>
    private void OnContinueGold(GameObject go) {
        int gold = (int)CarController.continuation.ContinuationPrice.Gold.Value;
        switch (CarController.continuation.PurchaseContinuation(Currency.Gold)) {
        case PurchaseResult.Success:
            MEStatistic.Game.ContinueGold(gold);
            this.Close(this.onContinue);
            break;
        case PurchaseResult.FailNotEnoughGold:
            MEStatistic.Shop.NoGold(Application.loadedLevelName, gold);
            this.noMoneyWindow.SetActive(true);
            break;
        }
    }

    private void OnCancel(GameObject go) {
        this.Close(this.onCancel);
    }

    /// <summary>
    /// The callbacks are dropped first, so a second tap does nothing.
    /// </summary>
    private void Close(Action action) {
        this.onContinue = null;
        this.onCancel = null;
        if (action != null) action();
    }
}
