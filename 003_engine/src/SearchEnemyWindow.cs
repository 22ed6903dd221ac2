using engine.unity;

/// <summary>
/// The search for a rival to fight. Opened by the fight button of the map.
/// </summary>
[GameWindowParams(BaseGameWindowType.SearchEnemyWindow)]
public class SearchEnemyWindow : BaseGameWindow
{
    private static SearchEnemyWindow _instance = null;
    public static SearchEnemyWindow Get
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

        SearchEnemyWindow wnd = BaseWindow.Load<SearchEnemyWindow>("SearchEnemyWindow");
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
}
