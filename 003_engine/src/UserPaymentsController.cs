/*
 * Turns purchase results into payment records in payment storage. AddPayment copies the purchase
 * and product fields and adds the bank position's money type and amount, the deploy version and
 * the time. It marks both sent flags false, saves the record and raises ADD_PAYMENT with the
 * transaction id. FlurryStatSent later sets isSentToFlurry on the matching record.
 */
using System;
using System.Collections.Generic;
using engine.data;
using engine.events;
using engine.helpers;

public class UserPaymentsController
{
    #region Singletone
    private UserPaymentsController() { }
    private static UserPaymentsController _instance = null;
    public static UserPaymentsController Get
    {
        get
        {
            return _instance ?? (_instance = new UserPaymentsController());
        }
    }
    #endregion

    #region EventSystem
    public class EventData
    {
        public string transactionId { get; set; }
    }
    public enum EventType
    {
        ADD_PAYMENT
    }
    /// <summary>
    /// Each controller has its own static dispatcher, so these events are separate from
    /// UserController's.
    /// </summary>
    private static readonly BaseEvent<EventData> Dispatcher = new BaseEvent<EventData>();
    public static void Dispatch<EventType>(EventType evnt, EventData arg = null)
    {
        Dispatcher.Dispatch(arg, evnt);
    }
    public static void Subscribe<EventType>(EventType eventType, Action<EventData> action)
    {
        if (Dispatcher.Contains(action, eventType))
            return;

        Dispatcher.Subscribe(action, eventType);
    }
    public static void Unsubscribe<EventType>(EventType eventType, Action<EventData> action)
    {
        if (!Dispatcher.Contains(action, eventType))
            return;

        Dispatcher.Unsubscribe(action, eventType);
    }
    #endregion

    #region Managment
    private void Save(UserPaymentsData userPayment)
    {
        UserPaymentsStorageData.Get.SaveObject(userPayment);
    }

    /// <summary>
    /// The bank position is looked up by product id and its fields are read without a null check,
    /// so the product must exist in BankController.
    /// </summary>
    public void AddPayment(UM_PurchaseResult result, bool isCheatDetected)
    {
        BankData bankData = BankController.Get.GetPositionByKey(result.product.id);
        UserPaymentsData userPayment = UserPaymentsStorageData.Get.NewObject();
        userPayment.transactionId = result.TransactionId;
        userPayment.isSuccess = result.isSuccess;
        userPayment.responceCode = result.ResponceCode;
        userPayment.productId = result.product.id;
        userPayment.displayName = result.product.DisplayName;
        userPayment.localizedPrice = result.product.LocalizedPrice;
        userPayment.currencyCode = result.product.CurrencyCode;
        userPayment.actualPrice = result.product.ActualPrice;
        userPayment.clientVersion = "1.13.129";
        userPayment.deployVersion = AppVersion.DeployVersion;
        userPayment.time = Utility.Time;
        userPayment.moneyType = bankData.moneyType;
        userPayment.moneyAmount = bankData.moneyCount;
        userPayment.isCheatDetected = isCheatDetected;
        userPayment.isSentToServer = false;
        userPayment.isSentToFlurry = false;

        Save(userPayment);
        Dispatch(EventType.ADD_PAYMENT, new EventData() { transactionId = userPayment.transactionId });
    }

    /// <summary>
    /// Marks only the first record with this transaction id and saves it; an unknown id changes
    /// nothing.
    /// </summary>
    public void FlurryStatSent(string transactionId)
    {
        List<UserPaymentsData> paymentsList = UserPaymentsStorageData.Get.GetValues();
        for (int i = 0; i < paymentsList.Count; ++i)
        {
            if (paymentsList[i].transactionId == transactionId)
            {
                paymentsList[i].isSentToFlurry = true;
                Save(paymentsList[i]);
                return;
            }
        }
    }

    public void LogSavedPayments()
    {
        List<UserPaymentsData> paymentsList = UserPaymentsStorageData.Get.GetValues();
        for (int i = 0; i < paymentsList.Count; ++i)
        {
        }
    }
    #endregion
}
