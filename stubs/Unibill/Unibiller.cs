// Stand-in for the Unibill billing plug-in. It answers every purchase unpaid; only a test's own
// call to PayPurchasesForTest makes it pay. Restoring restores nothing.
using System;

public enum UnibillState { SUCCESS }

public class PurchasableItem
{
	public string Id { get; private set; }
	public PurchasableItem(string id) { Id = id; }
}

public static class Unibiller
{
	public static event Action<UnibillState> onBillerReady;
	public static event Action<bool> onTransactionsRestored;
	public static event Action<PurchasableItem> onPurchaseCancelled;
	public static event Action<PurchasableItem> onPurchaseFailed;
	public static event Action<PurchasableItem> onPurchaseComplete;

	static bool pays;

	public static void PayPurchasesForTest(bool value) { pays = value; }

	public static void Initialise()
	{
		Console.WriteLine("[billing] ready");
		onBillerReady?.Invoke(UnibillState.SUCCESS);
	}

	/// <summary>
	/// The outcome event fires before this call returns, whereas Unibill reports a purchase later,
	/// once the store answers.
	/// </summary>
	public static void initiatePurchase(string id, string developerPayload)
	{
		var item = new PurchasableItem(id);
		Console.WriteLine("[billing] purchase of " + id + (pays ? ": paid" : ": unpaid"));
		if (pays) onPurchaseComplete?.Invoke(item);
		else onPurchaseFailed?.Invoke(item);
	}

	public static void restoreTransactions()
	{
		Console.WriteLine("[billing] restore: nothing to restore");
		onTransactionsRestored?.Invoke(true);
	}
}
