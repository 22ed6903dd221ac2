/*
 * Handles in-app purchase requests for the integrations system. A PURCHASE_INAPP event starts a
 * store purchase, connecting to the billing service first when needed and replaying the request
 * once the connection succeeds. When the purchase flow ends, a successful result is checked
 * against an RSA signature, recorded through UserPaymentsController, and reported as a complete or
 * fail event. Completions are also broadcast through IntegrationsManager. Only one purchase runs
 * at a time, tracked by _inProgress.
 */
using System;
using engine.helpers;
using engine.integrations;
using Debug = UnityEngine.Debug;

public sealed class PaymentsIntegration : IIntegration
{
    /// <summary>
    /// Holds the product waiting for the billing connection. OnBillingConnectFinishedAction
    /// consumes it and always clears it, so if the connection fails the request is dropped.
    /// </summary>
    private string _productId;

    /// <summary>
    /// Set when a purchase is handed to the store and cleared when its flow finishes. Requests
    /// arriving in between are ignored, not queued.
    /// </summary>
    private bool _inProgress;

    private readonly string publicKey =
        "<RSAKeyValue><Modulus>YOUR_STORE_PUBLIC_KEY_MODULUS</Modulus><Exponent>AQAB</Exponent></RSAKeyValue>";

    private System.Collections.Generic.HashSet<IntegrationEventType> _listEventProcessing =
        new System.Collections.Generic.HashSet<IntegrationEventType>()
            {IntegrationEventType.PURCHASE_INAPP};

    public override System.Collections.Generic.HashSet<IntegrationEventType> ProcessingEvents()
    {
        return _listEventProcessing;
    }

    public override bool Init()
    {
        UM_InAppPurchaseManager.Client.OnServiceConnected += OnBillingConnectFinishedAction;
        UM_InAppPurchaseManager.Client.OnPurchaseFinished += OnPurchaseFlowFinishedAction;

        UM_InAppPurchaseManager.Client.Connect();

        return true;
    }
        

    private void OnBillingConnectFinishedAction(UM_BillingConnectionResult result)
    {
        // The handler unsubscribes itself because PurchaseInapp subscribes it again on every
        // reconnect attempt; without this it would fire once per earlier attempt.
        UM_InAppPurchaseManager.Client.OnServiceConnected -= OnBillingConnectFinishedAction;

        if (result.isSuccess)
        {
            if (_productId != null)
            {
                PurchaseInapp(_productId);
            }
        }

        _productId = null;
    }


    /// <summary>
    /// Returns true only if the signature decodes from base64 and matches the SHA-1 hash of the
    /// UTF-8 purchase JSON under the XML RSA key. Any exception, such as malformed base64 or key
    /// XML, yields false.
    /// </summary>
    private bool Verify(string purchaseJson, string base64Signature, string xmlPublicKey)
    {
        using (var provider = new System.Security.Cryptography.RSACryptoServiceProvider())
        {
            try
            {
                provider.FromXmlString(xmlPublicKey);
                byte[] signature = Convert.FromBase64String(base64Signature);

                System.Security.Cryptography.SHA1Managed sha = new System.Security.Cryptography.SHA1Managed();
                byte[] data = System.Text.Encoding.UTF8.GetBytes(purchaseJson);
                return provider.VerifyData(data, sha, signature);
            }
            catch (Exception)
            {
            }

            return false;
        }
    }

    private void OnPurchaseFlowFinishedAction(UM_PurchaseResult result)
    {
        _inProgress = false;

        // A successful result whose signature fails verification is stored with true as the second
        // AddPayment argument, reported as failed, and returns before the normal path.
        if (result.isSuccess && !Verify(result.Google_PurchaseInfo.OriginalJson, result.Google_PurchaseInfo.Signature,
                publicKey))
        {
            UserPaymentsController.Get.AddPayment(result, true);
            IntegrationEventPurchaseInappFail.Get.ProductId = result.product.id;
            SendCallback(IntegrationEventPurchaseInappFail.Get);
            return;
        }

        // Recording errors are swallowed so that the result event is still sent.
        try
        {
            UserPaymentsController.Get.AddPayment(result, false);
        }
        catch (Exception)
        {
        }

        if (result.isSuccess)
        {
            // The shared event instance is filled field by field and then passed both to
            // SendCallback and to IntegrationsManager.SendEvent.
            IntegrationEventPurchaseInappComplete.Get.TransactionId = result.TransactionId;
            IntegrationEventPurchaseInappComplete.Get.ProductId = result.product.id;
            IntegrationEventPurchaseInappComplete.Get.CurrencyCode = result.product.CurrencyCode;
            IntegrationEventPurchaseInappComplete.Get.ActualPrice = result.product.ActualPrice;
            SendCallback(IntegrationEventPurchaseInappComplete.Get);
            IntegrationsManager.Get.SendEvent(IntegrationEventPurchaseInappComplete.Get);
        }
        else
        {
            IntegrationEventPurchaseInappFail.Get.ProductId = result.product.id;
            SendCallback(IntegrationEventPurchaseInappFail.Get);
        }
    }

    public override void OnEvent(IntegrationEvent evnt)
    {
        var type = evnt.TypeEvent;

        switch (type)
        {
            case IntegrationEventType.PURCHASE_INAPP:
            {
                // Events of type PURCHASE_INAPP are read as IntegrationEventPurchaseInapp
                // instances carrying the product id.
                var productId = (evnt as IntegrationEventPurchaseInapp).ProductId;
                PurchaseInapp(productId);
                break;
            }
        }
    }

    private void PurchaseInapp(string productId)
    {
        if (_inProgress)
        {
            return;
        }

        // When not connected, the product is kept in _productId and the connect callback is hooked
        // before Connect, so the purchase resumes in OnBillingConnectFinishedAction. _inProgress
        // stays false until the purchase actually starts.
        if (UM_InAppPurchaseManager.Client.IsConnected)
        {
            _inProgress = true;
            UM_InAppPurchaseManager.Client.Purchase(productId);
        }
        else
        {
            _productId = productId;
            UM_InAppPurchaseManager.Client.OnServiceConnected += OnBillingConnectFinishedAction;
            UM_InAppPurchaseManager.Client.Connect();
        }
    }
}
