using System;
using engine.integrations;
using engine.unity;
using UnityEngine;

/// <summary>
/// The section of the shop a window opens at.
/// </summary>
public enum ShopItemsBlockType
{
    NONE,
    BIAT,
    CUBES,
    LURE,
    PICK
}

/// <summary>
/// The shop, opened at a section: one ShopItem a kit of the section, under the table in the kits' order.
/// Opening it marks the shop seen. OnHideEvent tells the screens that wait for it that it closed.
/// </summary>
[GameWindowParams(BaseGameWindowType.ShopWindow)]
public class ShopWindow : BaseGameWindow
{
    public UITable table;
    public ShopItem itemTemplate;

    public static event Action OnHideEvent;

    private static ShopWindow _instance = null;
    public static ShopWindow Get
    {
        get { return _instance; }
    }

    private ShopItemsBlockType _blockType;

    /// <summary>
    /// Ignored while an instance exists.
    /// </summary>
    public static void Show(ShopItemsBlockType blockType)
    {
        if (_instance)
            return;

        ShopWindow wnd = BaseWindow.Load<ShopWindow>("ShopWindow");
        wnd._blockType = blockType;
        wnd.Params.needFader = true;
        wnd.Params.allowTouchOutside = false;
        wnd.Params.queueType = WindowQueue.Type.New;
        wnd.InternalShow(null);
    }

    public override void OnShow()
    {
        base.OnShow();
        _instance = this;
        UserBtnNotifController.Get.ResetShopBtnCnt();

        NGUITools.SetActive(itemTemplate.gameObject, false);
        foreach (KitData kit in ShopController.Get.GetKits(_blockType))
        {
            GameObject go = NGUITools.AddChild(table.gameObject, itemTemplate.gameObject);
            NGUITools.SetActive(go, true);
            go.GetComponent<ShopItem>().SetData(kit);
        }
        table.Reposition();
    }

    public void OnAdsClick()
    {
        AdsController.Get.ShowAd(IntegrationEventAdPlace.SHOP);
    }

    public override void OnHide()
    {
        _instance = null;
        base.OnHide();

        if (OnHideEvent != null)
            OnHideEvent();
    }
}
