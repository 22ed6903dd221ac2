/*
 * Shows the inventory as one registered instance with a fader, closable by touching outside. Show
 * is ignored while an instance exists, OnShow registers it and OnHide clears it, and HideWindow
 * acts only while it is shown. The shop button opens the shop with no item block selected and
 * leaves this window open.
 */
using UnityEngine;

[engine.unity.GameWindowParams(engine.unity.BaseGameWindowType.InventoryWindow)]
public class InventoryWindow: engine.unity.BaseGameWindow
{
    private static InventoryWindow _instance = null;
    public static InventoryWindow Get
    {
        get
        {
            return _instance;
        }
    }

    public static bool IsShowWindow
    {
        get
        {
            // Both conditions are checked, so a registered window that is not marked shown is left
            // alone by HideWindow.
            return _instance != null && _instance.IsShow;
        }
    }

    public InventoryWindow()
    {
        
    }
    
    public static void Show()
    {
        if(_instance != null)
        {
            return;
        }

        InventoryWindow window = engine.unity.BaseWindow.Load("InventoryWindow") as InventoryWindow;

        window.Params.needFader = true;
        window.Params.allowTouchOutside = true;
        window.Params.queueType = engine.unity.WindowQueue.Type.New;
        
        //инициализируем и показываем
        window.InternalShow(null);
    }
    
    public static void HideWindow()
    {
        if(!IsShowWindow)
        {
            return;
        }
        
        _instance.Hide();
    }
    
    public override void OnShow()
    {
        base.OnShow();
        
        _instance = this;
    }
    
    public override void OnHide()
    {
        _instance = null;
        base.OnHide();
    }

    public void OnShopButtonClick()
    {
        ShopWindow.Show(ShopItemsBlockType.NONE);
    }
}
