/*
 * Handles in-app gold purchases through Unibill. The instance persists across scene loads,
 * subscribes to the biller events in Start before initialising it, and unsubscribes in OnDestroy.
 * When a purchase completes, the product id is mapped to a gold amount and the receipt is
 * normalised into JSON. The inner receipt object and its signature are then checked with
 * InAppChecker. Gold is added only for a valid receipt, and OnApprove then closes the loading
 * view, records the result and shows a dialog for anything but success.
 */
using System.Linq;
using DataModel.DataSpace;
using LitJson;
using UnityEngine;
using Object = UnityEngine.Object;

public class MoneyManager : MonoBehaviour
{
    public static MoneyManager Instance { get; private set; }

    public bool Initialized { get; private set; }

    public void Awake()
    {
        Instance = this;
        // Keeping the object alive across scenes keeps the biller callbacks subscribed during
        // level changes.
        DontDestroyOnLoad(gameObject);
    }

    private void Start()
    {
        Unibiller.onBillerReady += onInitialised;
        Unibiller.onTransactionsRestored += OnTransactionsRestored;

        Unibiller.onPurchaseCancelled += OnCancelled;
        Unibiller.onPurchaseFailed += onFailed;
        Unibiller.onPurchaseComplete += OnPurchased;

        Unibiller.Initialise();
    }

    private void OnDestroy()
    {
        Unibiller.onBillerReady -= onInitialised;
        Unibiller.onTransactionsRestored -= OnTransactionsRestored;

        Unibiller.onPurchaseCancelled -= OnCancelled;
        Unibiller.onPurchaseFailed -= onFailed;
        Unibiller.onPurchaseComplete -= OnPurchased;
    }

    private void onInitialised(UnibillState result)
    {
        // Only the SUCCESS state marks billing as ready; any other state leaves it false.
        Initialized = result == UnibillState.SUCCESS;
    }

    private void OnTransactionsRestored(bool success)
    {
    }

    /// <summary>
    /// Stored so OnApprove can report which product the result belongs to.
    /// </summary>
    private PurchasableItem lastItem;

    private void OnPurchased(PurchasableItem item)
    {
        lastItem = item;

        // An id not listed below keeps the amount at 0, so even a valid receipt adds no gold.
        var goldCount = 0;

        switch (item.Id)
        {
            case "com.roadsmash.usd2":
                goldCount = 200;
                break;
            case "com.roadsmash.usd4":
                goldCount = 500;
                break;
            case "com.roadsmash.usd10":
                goldCount = 1500;
                break;
            case "com.roadsmash.usd40":
                goldCount = 7000;
                break;
            case "com.roadsmash.usd100":
                goldCount = 20000;
                break;
        }

        var receiptsStr = string.Empty;

        // Only the first receipt for the item is used.
        if (!Application.isEditor)
            receiptsStr = Unibiller.GetAllPurchaseReceipts(item).First();

        // These replacements turn an embedded JSON string into a nested object:
        // "data":"{\"k\":\"v\"}" loses its backslashes and surrounding quotes and becomes
        // "data":{"k":"v"}.
        receiptsStr = receiptsStr.Replace("\\", string.Empty);
        receiptsStr = receiptsStr.Replace("\"{\"", "{\"");
        receiptsStr = receiptsStr.Replace("\"}\"", "\"}");

        // Cuts out the first nested object, braces included. For
        // {"data":{"k":"v"},"signature":"s"}, from is 8 and to is 17, giving {"k":"v"}, which is
        // the exact text checked against the signature.
        int from = receiptsStr.IndexOf(":{\"") + 1;
        int to = receiptsStr.IndexOf("\"},") + 2;
        int length = to - from;

        var json = receiptsStr.Substring(from, length);
        var item1 = JsonMapper.ToObject(receiptsStr);

        // The signature is read from the top level of the whole receipt, not from the extracted
        // object.
        var signature = item1["signature"].ToString();

        var msg = json;
        var isValid = InAppChecker.IsValid(msg, signature);
        if (isValid)
        {
            DataOwnerSample.DataModel.Account.AddGold(goldCount);
            OnApprove(DataModel.DataSpace.OperationResult.Success);
        }
        else
        {
            OnApprove(DataModel.DataSpace.OperationResult.NotValid);
        }
            
    }

    private void OnApprove(DataModel.DataSpace.OperationResult result)
    {
        MoneyWaiter.Instance.CloseLoading();

        MEStatistic.Shop.BuyGold(Application.loadedLevelName, lastItem.Id, result);
        if (result == DataModel.DataSpace.OperationResult.Success)
        {

        }
        else
        {
            if (MoneyWaiter.Instance != null) MoneyWaiter.Instance.ShowDialog();
        }
    }

    private void OnCancelled(PurchasableItem item)
    {
        MoneyWaiter.Instance.CloseLoading();
    }

    /// <summary>
    /// Unlike a cancellation, a failure also shows the dialog after closing the loading view.
    /// </summary>
    private void onFailed(PurchasableItem item)
    {
        Debug.Log("failed:" + item.description + " " + item.Id + " ");
        MoneyWaiter.Instance.CloseLoading();
        MoneyWaiter.Instance.ShowDialog();
    }

    public string currentPurchase = "";
}
