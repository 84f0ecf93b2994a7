// Stand-in for Unibill's Unibiller: billing that never charges. Initialise reports ready, every
// purchase ends failed (nothing is ever bought), and there are no receipts.
using System;
using System.Collections.Generic;

public static class Unibiller
{
	static readonly Dictionary<string, PurchasableItem> items = new Dictionary<string, PurchasableItem>();

	public static event Action<UnibillState> onBillerReady;
	public static event Action<bool> onTransactionsRestored;
	public static event Action<PurchasableItem> onPurchaseComplete;
	public static event Action<PurchasableItem> onPurchaseCancelled;
	public static event Action<PurchasableItem> onPurchaseFailed;

	public static void Initialise()
	{
		if (onBillerReady != null)
			onBillerReady(UnibillState.SUCCESS);
	}

	public static void initiatePurchase(string purchasableId)
	{
		PurchasableItem item;
		// Any id is accepted, and an item is made for it on first use with its id as description,
		// whereas Unibill takes its items from its configured inventory.
		if (!items.TryGetValue(purchasableId, out item))
			items[purchasableId] = item = new PurchasableItem(purchasableId);
		if (onPurchaseFailed != null)
			onPurchaseFailed(item);
	}

	public static string[] GetAllPurchaseReceipts(PurchasableItem item)
	{
		return new string[0];
	}
}

public class PurchasableItem
{
	public string Id { get; private set; }

	public string description { get; private set; }

	internal PurchasableItem(string id)
	{
		Id = id;
		description = id;
	}
}

public enum UnibillState
{
	SUCCESS,
	SUCCESS_WITH_ERRORS,
	CRITICAL_ERROR,
}
