/*
 * Drives in-app purchases, shop kits and the routing of integration events, checking payment
 * records, money, items and the PiStat calls recorded. Each test gets a fresh economy, a bank
 * entry and a store product for ProductId, with the integrations initialised and earlier analytics
 * calls cleared. Buy sends the shared purchase event while listening for its fail and complete
 * results, which arrive before SendEvent returns. The shop tests instead click the buy button of a
 * kit in the shop window.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using engine.integrations;
using PiStat;
using UnityEngine;
using Xunit;

namespace Tests
{
    /// <summary>Purchases, analytics and the routing of integration events (issue 13); the shop's kits (issue 18).</summary>
    [Collection("Unity")]
    public class IntegrationTests
    {
        const string ProductId = "coins_small";

        /// <summary>An integration that keeps the events it gets.</summary>
        class Recorder : IIntegration
        {
            readonly HashSet<IntegrationEventType> _events;
            /// <summary>
            /// The types of the events delivered to this integration, in arrival order.
            /// </summary>
            public readonly List<IntegrationEventType> Got = new List<IntegrationEventType>();
            public Recorder(params IntegrationEventType[] events) { _events = new HashSet<IntegrationEventType>(events); }
            public override bool Init() { return true; }
            /// <summary>
            /// Only the listed types are sent to this integration.
            /// </summary>
            public override HashSet<IntegrationEventType> ProcessingEvents() { return _events; }
            public override void OnEvent(IntegrationEvent evnt) { Got.Add(evnt.TypeEvent); }
        }

        /// <summary>
        /// xUnit builds a new instance per test, so results never carry over between tests.
        /// </summary>
        readonly List<string> _results = new List<string>();

        public IntegrationTests()
        {
            EconomyHost.Start();
            BankStorageData.Get.Clear();
            BankStorageData.Get.InitData(new Dictionary<string, BankData> { { ProductId, new BankData { key = ProductId, moneyType = MoneyType.MONEY_TYPE_GEMS, moneyCount = 100 } } });
            UM_InAppPurchaseManager.AddProduct(new UM_InAppProduct { id = ProductId, LocalizedPrice = "0,99 €", ActualPrice = "0.99", CurrencyCode = "EUR" });
            IntegrationsManager.Get.Init();
            Pistat.instance.calls.Clear();
        }

        List<string> Buy()
        {
            Action<IIntegration, IntegrationEvent> onResult = (integration, evnt) => _results.Add(evnt.TypeEvent + " " +
                ((evnt as IntegrationEventPurchaseInappFail)?.ProductId ?? (evnt as IntegrationEventPurchaseInappComplete).ProductId));
            IntegrationsManager.Get.AddListener(IntegrationEventType.PURCHASE_INAPP_FAIL, onResult);
            IntegrationsManager.Get.AddListener(IntegrationEventType.PURCHASE_INAPP_COMPLETE, onResult);
            // The event is a shared singleton, so its product id is set on each send.
            IntegrationEventPurchaseInapp.Get.ProductId = ProductId;
            IntegrationsManager.Get.SendEvent(IntegrationEventPurchaseInapp.Get);
            // The listeners are removed once SendEvent returns, so results must have arrived
            // during the send.
            IntegrationsManager.Get.RemoveListener(IntegrationEventType.PURCHASE_INAPP_FAIL, onResult);
            IntegrationsManager.Get.RemoveListener(IntegrationEventType.PURCHASE_INAPP_COMPLETE, onResult);
            return _results;
        }

        [Fact]
        public void PurchaseGoesToTheStoreAndUnpaidEndsInFailure()
        {
            // With no purchase result set for the store client, the purchase is not paid and ends
            // in failure.
            Assert.Equal(new[] { "PURCHASE_INAPP_FAIL " + ProductId }, Buy());

            // Exactly one payment row is written, neither successful nor flagged as a cheat, with
            // the not-paid response code.
            UserPaymentsData payment = UserPaymentsStorageData.Get.GetValues().Single();
            Assert.False(payment.isSuccess || payment.isCheatDetected);
            Assert.Equal(UM_InAppClient.RESPONSE_NOT_PAID, payment.responceCode);
            Assert.DoesNotContain(Pistat.instance.calls, c => c.StartsWith("Payment"));
        }

        [Fact]
        public void PaidPurchaseWithABadSignatureIsACheatAndCreditsNothing()
        {
            // The store reports a paid purchase of ProductId whose signature fails verification.
            UM_InAppPurchaseManager.Client.SetNextPurchaseResultForTest(new UM_PurchaseResult
            {
                isSuccess = true, TransactionId = "GPA.1", product = UM_InAppPurchaseManager.GetProductById(ProductId),
                Google_PurchaseInfo = new GooglePurchaseTemplate { OriginalJson = "{\"productId\":\"" + ProductId + "\"}", Signature = Convert.ToBase64String(new byte[128]) },
            });

            Assert.Equal(new[] { "PURCHASE_INAPP_FAIL " + ProductId }, Buy());
            UserPaymentsData payment = UserPaymentsStorageData.Get.GetValues().Single();
            // The row records both the payment and the detected cheat; nothing is credited, and no
            // Payment call reaches analytics.
            Assert.True(payment.isSuccess && payment.isCheatDetected);
            Assert.Equal("GPA.1", payment.transactionId);
            Assert.DoesNotContain(Pistat.instance.calls, c => c.StartsWith("Payment"));
        }

        /// <summary>A new user with the shop open at its cube kit (50 coins for 10 cubes), whose buy button is clicked.</summary>
        static void BuyCubeKit(int coins)
        {
            CreaturesHost.Start();
            // Passing the difference from the current balance makes the balance end at coins.
            UserController.Get.SetUserMoney(MoneyType.MONEY_TYPE_COINS, coins - UserController.Get.GetUserMoney(MoneyType.MONEY_TYPE_COINS));
            ShopWindow.Show(ShopItemsBlockType.CUBES);
            // The single active "BuyBtn" is the kit's buy button.
            CreaturesHost.Click(UnityHost.Objects.Single(o => o.activeInHierarchy && o.name == "BuyBtn"));
        }

        [Fact]
        public void ShopKitTakesItsPriceGivesItsItemsAndSendsBuyItem()
        {
            BuyCubeKit(60);

            // 60 coins less the price of 50 leaves 10; the new user's 10 cubes plus the kit's 10
            // make 20.
            Assert.Equal(10, UserController.Get.GetUserMoney(MoneyType.MONEY_TYPE_COINS));
            Assert.Equal(20, UserArtikulController.Get.GetCubesCount());
            Assert.Equal(new[] { "Event buy_item artikul_100 count=10 price=50" }, Pistat.instance.calls);
        }

        [Fact]
        public void ShopKitWithoutEnoughMoneyIsRefusedWithAMessage()
        {
            // 40 coins fall short of the price of 50.
            BuyCubeKit(40);

            Assert.Equal(LocalizationManager.GetTranslate("ui.shop.no_money.info"), ((MessageWindowParams)MessageWindow.Get.ShowParams).text);
            Assert.Equal(40, UserController.Get.GetUserMoney(MoneyType.MONEY_TYPE_COINS));
            // Money and cubes stay at their starting values, and no analytics call is sent.
            Assert.Equal(10, UserArtikulController.Get.GetCubesCount());
            Assert.Empty(Pistat.instance.calls);
        }

        [Fact]
        public void EventsReachOnlyTheIntegrationsThatListThem()
        {
            var fights = new Recorder(IntegrationEventType.TRAINER_FIGHT);
            var shop = new Recorder(IntegrationEventType.BUY_SHOP_ITEM);
            IntegrationsManager.Get.Add(fights);
            IntegrationsManager.Get.Add(shop);

            IntegrationTrainerFightEvent.Get.isWin = true;
            IntegrationsManager.Get.SendEvent(IntegrationTrainerFightEvent.Get);
            // No recorder lists this event type, so neither receives it.
            IntegrationsManager.Get.SendEvent(IntegrationPokemonCaughtEvent.Get);

            Assert.Equal(new[] { IntegrationEventType.TRAINER_FIGHT }, fights.Got);
            Assert.Empty(shop.Got);
            // Only the trainer fight is recorded as an analytics call.
            Assert.Equal(new[] { "Event trainer_fight win" }, Pistat.instance.calls);
        }
    }
}
