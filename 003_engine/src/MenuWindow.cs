using engine.unity;

/// <summary>
/// The menu, the way to the deck. Opened by the deck button of the map.
/// </summary>
[GameWindowParams(BaseGameWindowType.MenuWindow)]
public class MenuWindow : BaseGameWindow
{
    private static MenuWindow _instance = null;
    public static MenuWindow Get
    {
        get { return _instance; }
    }

    /// <summary>
    /// Ignored while an instance exists.
    /// </summary>
    public static void Show()
    {
        if (_instance)
            return;

        MenuWindow wnd = BaseWindow.Load<MenuWindow>("MenuWindow");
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
    }

    public void OnDeck()
    {
        Hide();
        DeckScreen.Get.Show();
    }
}
