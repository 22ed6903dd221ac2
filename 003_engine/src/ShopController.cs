using System.Collections.Generic;
using System.Linq;
using engine.integrations;

/// <summary>
/// The shop: its positions are the kits.
/// </summary>
public sealed class ShopController
{
    #region Singletone
    private ShopController() { }
    private static ShopController _instance = null;
    public static ShopController Get
    {
        get { return _instance ?? (_instance = new ShopController()); }
    }
    #endregion

    /// <summary>
    /// The positions new to a player who has not seen this shop version: all of them.
    /// </summary>
    public int GetNewShopDataCnt()
    {
        return KitStorageData.Get.Data.Count;
    }

    /// <summary>
    /// The kits in their order; at a section, those whose bonus gives an item of its kind.
    /// </summary>
    public List<KitData> GetKits(ShopItemsBlockType blockType)
    {
        return KitStorageData.Get.GetValues().Where(kit => blockType == ShopItemsBlockType.NONE ||
            GetKitItems(kit).Any(item => IsOfBlock(item.artikulId, blockType))).OrderBy(kit => kit.order).ToList();
    }

    /// <summary>
    /// The items the kit's bonus gives.
    /// </summary>
    public List<BonusItemData> GetKitItems(KitData kit)
    {
        return BonusController.Get.GetBonusData(kit.bonusId).items.FindAll(item => item.type == BonusItemType.TYPE_ARTIKUL);
    }

    private bool IsOfBlock(int artikulId, ShopItemsBlockType blockType)
    {
        switch (blockType)
        {
            case ShopItemsBlockType.CUBES: return CubeStorageData.Get.GetObjectByKey(artikulId) != null;
            case ShopItemsBlockType.BIAT: return BaitStorageData.Get.GetObjectByKey(artikulId) != null;
            case ShopItemsBlockType.LURE: return LureStorageData.Get.GetObjectByKey(artikulId) != null;
            default: return InstrumentForGameStorageData.Get.GetObjectByKey(artikulId) != null;
        }
    }

    /// <summary>
    /// Buys a kit: takes its price, applies its bonus and tells the integrations (BUY_SHOP_ITEM);
    /// false, with nothing changed, when the money falls short.
    /// </summary>
    public bool BuyKit(KitData kit)
    {
        if (UserController.Get.GetUserMoney(kit.moneyType) < kit.moneyCount)
            return false;

        UserController.Get.SetUserMoney(kit.moneyType, -kit.moneyCount);
        KeyValuePair<int, int> item = BonusController.Get.ProcessBonus(kit.bonusId).Apply().artikuls.FirstOrDefault();
        IntegrationEventBuyShopItem.Get.shopData = new ShopData { artikulId = item.Key, count = item.Value, cost = kit.moneyCount };
        IntegrationsManager.Get.SendEvent(IntegrationEventBuyShopItem.Get);
        return true;
    }

    /// <summary>
    /// The analytics code of a bought position.
    /// </summary>
    public string GetItemStatCode(ShopData shopData)
    {
        return "artikul_" + shopData.artikulId;
    }
}

/// <summary>
/// A bought shop position: the item, how many and for how much.
/// </summary>
public class ShopData
{
    public int artikulId;
    public int count;
    public int cost;
}
