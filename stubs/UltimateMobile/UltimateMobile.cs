// Stand-in for Ultimate Mobile in-app billing (Stan's Assets: UM_InAppPurchaseManager, UM_InAppClient,
// UM_InAppProduct, UM_PurchaseResult, UM_BillingConnectionResult; GooglePurchaseTemplate of Android
// Native): called members only. No store: connecting succeeds at once and every purchase answers
// unpaid. Only a test may make the next purchase answer paid, through SetNextPurchaseResultForTest.
using System;
using System.Collections.Generic;

public class GooglePurchaseTemplate
{
	public string OriginalJson = "";
	public string Signature = "";
}

public class UM_BillingConnectionResult
{
	public bool isSuccess;
}

public class UM_InAppProduct
{
	public string id;
	public string DisplayName = "";
	public string LocalizedPrice = "";
	public string ActualPrice = "";
	public string CurrencyCode = "";
}

public class UM_PurchaseResult
{
	public bool isSuccess;
	public UM_InAppProduct product;
	public string TransactionId = "";
	public int ResponceCode;
	public GooglePurchaseTemplate Google_PurchaseInfo = new GooglePurchaseTemplate();
}

public class UM_InAppClient
{
	/// <summary>The store's answer for a purchase not paid (cancelled).</summary>
	public const int RESPONSE_NOT_PAID = 1;

	UM_PurchaseResult nextResult;

	public event Action<UM_BillingConnectionResult> OnServiceConnected;
	public event Action<UM_PurchaseResult> OnPurchaseFinished;

	public bool IsConnected { get; private set; }

	public void Connect()
	{
		IsConnected = true;
		if (OnServiceConnected != null) OnServiceConnected(new UM_BillingConnectionResult { isSuccess = true });
	}

	/// <summary>Answers at once: unpaid, unless a test set the next answer.</summary>
	public void Purchase(string productId)
	{
		UM_PurchaseResult result = nextResult ?? new UM_PurchaseResult
		{
			isSuccess = false,
			product = UM_InAppPurchaseManager.GetProductById(productId),
			ResponceCode = RESPONSE_NOT_PAID,
		};
		nextResult = null;
		if (OnPurchaseFinished != null) OnPurchaseFinished(result);
	}

	/// <summary>For tests only: the next Purchase answers with this result.</summary>
	public void SetNextPurchaseResultForTest(UM_PurchaseResult result)
	{
		nextResult = result;
	}
}

public static class UM_InAppPurchaseManager
{
	static readonly Dictionary<string, UM_InAppProduct> products = new Dictionary<string, UM_InAppProduct>();

	public static readonly UM_InAppClient Client = new UM_InAppClient();

	/// <summary>The host registers the store's products (prices and names).</summary>
	public static void AddProduct(UM_InAppProduct product)
	{
		products[product.id] = product;
	}

	/// <summary>A registered product, else one made from the id with no name or price.</summary>
	public static UM_InAppProduct GetProductById(string id)
	{
		UM_InAppProduct product;
		if (!products.TryGetValue(id, out product))
			products[id] = product = new UM_InAppProduct { id = id };
		return product;
	}
}
