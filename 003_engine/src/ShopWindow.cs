using System;
using engine.unity;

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
/// The shop, opened at a section. OnHideEvent tells the screens that wait for it that it closed.
/// </summary>
[GameWindowParams(BaseGameWindowType.ShopWindow)]
public class ShopWindow : BaseGameWindow
{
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
    }

    public override void OnHide()
    {
        _instance = null;
        base.OnHide();

        if (OnHideEvent != null)
            OnHideEvent();
    }
}
