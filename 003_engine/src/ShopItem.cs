using System.Linq;
using UnityEngine;

/// <summary>
/// A kit of the shop: the items it gives with their counts, its price and its buy button.
/// </summary>
public class ShopItem : MonoBehaviour
{
    public UILabel items;
    public UILabel price;

    private KitData _kitData;

    public void SetData(KitData kitData)
    {
        _kitData = kitData;
        items.text = string.Join(", ", ShopController.Get.GetKitItems(kitData).Select(item =>
            LocalizationManager.GetTranslate(ArtikulController.Get.GetArtikul(item.artikulId).title) + " x" + item.maxAmount));
        price.text = kitData.moneyCount + " " + LocalizationManager.GetTranslate("money_type_" + kitData.moneyType);
    }

    // Without enough money a message says so and nothing is bought.
    public void OnBtnClick()
    {
        if (!ShopController.Get.BuyKit(_kitData))
            MessageWindow.Show(new MessageWindowParams(
                LocalizationManager.GetTranslate("ui.shop.no_money.info"),
                LocalizationManager.GetTranslate("ui.shop.no_money.title"),
                string.Empty, null, "OK", null, "CANCEL", MessageWindowParams.MessageWndType.MESSAGE_ONLY_TYPE));
    }
}
