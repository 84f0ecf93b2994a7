/*
 * Base for a purchasable item cell in a scrolling shop grid. Tapping a cell selects it, scrolls it
 * into view and lets the subclass set up a buy popup or an install popup. The static
 * lastClickedCell holds the selected cell across all instances, and selecting another cell unhooks
 * the previous cell's popup button handlers. Buy buttons route to OnButtonClicked, which calls the
 * subclass's processPurchase and then either installs at once or shows a no-cash or no-gold
 * prompt.
 */
using UnityEngine;
using DataModel.DataSpace;

public abstract class BaseCell : MonoBehaviour
{
    public TBTap tap;
    public UITexture icon;
    public UISprite backround;
    public UILabel brandName;
    public GameObject purchasedContainer;
    public AudioClip installAudioClip;
    /// <summary>
    /// Shared by every cell; OnTap clears the previous holder's highlight and handlers before
    /// replacing it.
    /// </summary>
    public static BaseCell lastClickedCell;
    [HideInInspector]
    public PopupBuyWindow popup;
    [HideInInspector]
    public PopupBuyWindow installPopup;
    WUIDraggablePanel dragPanel;

    /// <summary>
    /// Default null; passed to popup.Init the first time price buttons are shown.
    /// </summary>
    public virtual CarClass getCarClass()
    {
        return null;
    }

    public abstract void setupItemManager();

    public abstract PurchaseResult processPurchase(Currency currency);

    public abstract void setupPopup();

    public abstract bool isCurrentItem();

    public abstract Price getPrice();

    public abstract void applyPurchasedItem();

    public abstract bool IsPurchased();

    /// <summary>
    /// Re-adds the tap handler that OnDisable removes. In the garage, the first current-item cell
    /// with both popups set becomes selected when nothing is, and an already selected cell gets its
    /// highlight back.
    /// </summary>
    public void Init(WUIDraggablePanel dragPanel)
    {
        this.dragPanel = dragPanel;
        if ((lastClickedCell == null) && (CarLoader.instance.TypeOfRoom == CarLoader.ShowroomType.GARAGE) &&
            isCurrentItem() && popup != null && installPopup != null)
        {
            backround.gameObject.SetActive(true);
            lastClickedCell = this;
        }
        else if (lastClickedCell == this)
        {
            backround.gameObject.SetActive(true);
        }
        UpdatePurchaseState();
        tap.OnTap += OnTap;
    }

    public void UpdatePurchaseState()
    {
        purchasedContainer.SetActive(IsPurchased());
    }

    /// <summary>
    /// Clears the highlight but not lastClickedCell, so a later Init restores it for the selected
    /// cell.
    /// </summary>
    void OnDisable()
    {
        backround.gameObject.SetActive(false);
        tap.OnTap -= OnTap;
    }

    void OnClick()
    {
        OnTap(null);
    }

    public void OnTap(TBComponent a)
    {
        dragPanel.ScrollTo(transform, true);
        if (lastClickedCell != null)
        {
            // Hides the previous cell's highlight and removes its buy and install handlers so they
            // stop firing for it.
            lastClickedCell.backround.gameObject.SetActive(false);
            lastClickedCell.releaseCallback();
        }
        lastClickedCell = this;
        backround.gameObject.SetActive(true);
		// A disabled cell can still be selected and scrolled to, but its popup is not set up.
		if (!this.enabled) {
			return;
		}
        setupItemManager();
        setupPopup();
    }

    public void releaseCallback()
    {
        // Nothing to remove when no popup is assigned; removing a handler that was never added
        // does nothing.
        if (popup == null || popup.cashButton == null) return;
        popup.cashButton.ButtonClickedEvent -= OnButtonClicked;
        popup.goldButton.ButtonClickedEvent -= OnButtonClicked;
        installPopup.cashButton.ButtonClickedEvent -= OnInstallButtonClicked;
    }

    /// <summary>
    /// Called before the buy popup is shown; OnTap on another cell undoes it through
    /// releaseCallback.
    /// </summary>
    protected void registereCallback()
    {
        popup.cashButton.ButtonClickedEvent += OnButtonClicked;
        popup.goldButton.ButtonClickedEvent += OnButtonClicked;
    }

    public void OnButtonClicked(Currency currency)
    {
        PurchaseResult result = PurchaseResult.UnknownError;
        result = processPurchase(currency);
        // Shortfall passed to ShowNoCash; stays 0 for gold purchases or when a cash amount is
        // null.
        int diff = 0;
        if (currency == Currency.Cash)
        {
            Price price = this.getPrice();
            var _diff = DataOwnerSample.DataModel.Account.Cash - price.Cash;

            // Example: 300 cash against a 500 price gives _diff -200, so diff is 200; a null
            // price.Cash leaves _diff null.
            if (_diff != null && _diff < 0)
            {
                int? temp = -_diff.Value;
                diff = temp.Value;
            }
        }
        switch (result)
        {
            // A successful purchase installs the item at once.
            case PurchaseResult.Success:
                this.setupPopup();
                this.OnInstallButtonClicked(currency);
                break;
            case PurchaseResult.FailNotEnoughCash:
                // The first callback retries the same purchase, the second re-runs OnTap to select
                // this cell and set its popup up again.
                CarGridManager.Instance.
                    ShowNoCash(diff, () =>
                    {
                        OnButtonClicked(currency);
                    },
                    () =>
                    {
                        OnTap(null);
                    });
                break;
            case PurchaseResult.FailNotEnoughGold:
                CarGridManager.Instance.ShowNoMoney();
                break;
        }
    }

    /// <summary>
    /// Shows one of three states: owned and current (install button hidden, installedLabel text,
    /// plane height 130), owned but not current (install button wired to OnInstallButtonClicked,
    /// height 200), or not owned (buy popup with price buttons). Each branch records the visible
    /// popup in GUI_ButtonBackGarageLogic.Instance.currentPanel.
    /// </summary>
    protected void processPopupWindows(bool _purchased)
    {
        if (_purchased)
        {
            popup.gameObject.SetActive(false);
            if (isCurrentItem())
            {
                installPopup.gameObject.SetActive(true);
                installPopup.brandLabel.text = brandName.text.ToUpper();
                installPopup.cashButton.gameObject.SetActive(false);
                installPopup.cashButton.ButtonClickedEvent -= OnInstallButtonClicked;
				installPopup.buyLabel.text = Localization.Localize("installedLabel");
				GUI_ButtonBackGarageLogic.Instance.currentPanel = installPopup.gameObject;
                if (installPopup.backPlane != null)
                {
                    installPopup.backPlane.transform.localScale = new Vector3(installPopup.backPlane.transform.localScale.x, 130, 1);
                }
            }
            else
            {
                installPopup.gameObject.SetActive(true);
                installPopup.brandLabel.text = brandName.text.ToUpper();
				installPopup.brandLabel.MarkAsChanged();
                installPopup.cashButton.gameObject.SetActive(true);
                installPopup.cashButton.ButtonClickedEvent += OnInstallButtonClicked;
				installPopup.buyLabel.text = Localization.Localize("installLabel");
				GUI_ButtonBackGarageLogic.Instance.currentPanel = installPopup.gameObject;
                if (installPopup.backPlane != null)
                {
                    installPopup.backPlane.transform.localScale = new Vector3(installPopup.backPlane.transform.localScale.x, 200, 1);
                }
            }
        }
        else//Purchase
        {
            this.registereCallback();
            popup.gameObject.SetActive(true);
			GUI_ButtonBackGarageLogic.Instance.currentPanel = popup.gameObject;
            installPopup.gameObject.SetActive(false);
            // The install popup is hidden, so its handler for this cell is removed too.
            installPopup.cashButton.ButtonClickedEvent -= OnInstallButtonClicked;
            popup.brandLabel.text = brandName.text.ToUpper();
			popup.brandLabel.MarkAsChanged();
            Price price = this.getPrice();
            CarClass carClass = this.getCarClass();
            this.showPriceButtons(carClass, price);
        }
    }

    /// <summary>
    /// Inits the popup only once. With both prices, the or label shows, the plane is 316 high and
    /// gold sits at initialGoldButton; with one missing, the or label hides, the plane drops to 200
    /// and gold takes the cash button's place. Example: Cash null, Gold 50 leaves one gold button
    /// showing 50.
    /// </summary>
    protected void showPriceButtons(CarClass carClass, Price price)
    {
        if (!popup.init)
        {
            popup.Init(carClass, -1);
        }
        if (popup.orLabel != null)
        {
            popup.orLabel.gameObject.SetActive(true);
        }
        if (popup.backPlane != null)
        {
            popup.backPlane.transform.localScale = new Vector3(popup.backPlane.transform.localScale.x, 316, 1);
        }
        if (price.Cash != null)
        {
            popup.cashButton.gameObject.SetActive(true);
            popup.cashButton.pricelabel.text = CarCell.FormatNumber((int)price.Cash.Value);
        }
        else
        {
            popup.cashButton.gameObject.SetActive(false);
        }
        if (price.Gold != null)
        {
            popup.goldButton.gameObject.SetActive(true);
            popup.goldButton.pricelabel.text = CarCell.FormatNumber((int)price.Gold.Value);
            popup.goldButton.transform.localPosition = popup.initialGoldButton;
        }
        else
        {
            popup.goldButton.gameObject.SetActive(false);
        }
        if (price.Cash == null || price.Gold == null)
        {
            if (popup.orLabel != null)
            {
                popup.orLabel.gameObject.SetActive(false);
            }
            if (popup.backPlane != null)
            {
                popup.backPlane.transform.localScale = new Vector3(popup.backPlane.transform.localScale.x, 200, 1);
            }
            if (price.Gold != null)
            {
                popup.goldButton.transform.localPosition = popup.cashButton.transform.localPosition;
            }
        }
    }

    /// <summary>
    /// Plays the install sound, lets the subclass apply the item, then refreshes the popup and the
    /// purchased marker.
    /// </summary>
    public void OnInstallButtonClicked(Currency currency)
    {
        NGUITools.PlaySound(installAudioClip, 1f, 1f);
        applyPurchasedItem();
        setupPopup();
        purchasedContainer.SetActive(IsPurchased());
    }

    /// <summary>
    /// Unhooks popup button handlers so the popups stop calling a destroyed cell.
    /// </summary>
    public void OnDestroy()
    {
        releaseCallback();
    }
}
