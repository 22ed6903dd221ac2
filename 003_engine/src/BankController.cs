using engine.integrations;

/// <summary>
/// The bank: the store products that buy money.
/// </summary>
public sealed class BankController
{
    #region Singletone
    private BankController()
    {
        IntegrationsManager.Get.AddListener(IntegrationEventType.PURCHASE_INAPP_COMPLETE, OnPurchaseComplete);
    }
    private static BankController _instance = null;
    public static BankController Get
    {
        get { return _instance ?? (_instance = new BankController()); }
    }
    #endregion

    /// <summary>
    /// The bank position of a store product id, or null.
    /// </summary>
    public BankData GetPositionByKey(string productId)
    {
        return BankStorageData.Get.GetObjectByKey(productId);
    }

    /// <summary>
    /// Buys a product through the store; the money is credited once the store reports it paid.
    /// </summary>
    public void PurchaseMoney(string productId)
    {
        IntegrationEventPurchaseInapp.Get.ProductId = productId;
        IntegrationsManager.Get.SendEvent(IntegrationEventPurchaseInapp.Get);
    }

    private void OnPurchaseComplete(IIntegration integration, IntegrationEvent evnt)
    {
        BankData position = GetPositionByKey(((IntegrationEventPurchaseInappComplete)evnt).ProductId);
        if (position != null) UserController.Get.SetUserMoney(position.moneyType, position.moneyCount);
    }
}
