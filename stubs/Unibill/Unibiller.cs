// Stand-in for Unibill, the in-app billing plug-in: every purchase fails (unpaid) unless a test sets Unibiller.testPays.
using System;

public enum UnibillState { SUCCESS, SUCCESS_WITH_ERRORS, CRITICAL_ERROR }

public enum UnibillError { BILLING_NOT_AVAILABLE, PURCHASE_FAILED }

public class PurchasableItem
{
	public PurchasableItem(string id) { Id = id; }

	public string Id { get; private set; }
}

public static class Unibiller
{
	public static event Action<UnibillState> onBillerReady;
	public static event Action<PurchasableItem> onPurchaseComplete;
	public static event Action<PurchasableItem> onPurchaseFailed;

	// Test-only: no setting, file or environment variable sets it.
	public static bool testPays;

	public static UnibillError[] Errors { get { return new UnibillError[0]; } }

	public static void Initialise()
	{
		UnityEngine.Engine.RunNextFrame(() => { if (onBillerReady != null) onBillerReady(UnibillState.SUCCESS); });
	}

	public static void initiatePurchase(string id)
	{
		PurchasableItem item = new PurchasableItem(id);
		bool pay = testPays;
		UnityEngine.Engine.RunNextFrame(() =>
		{
			Action<PurchasableItem> answer = pay ? onPurchaseComplete : onPurchaseFailed;
			if (answer != null) answer(item);
		});
	}
}
