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
