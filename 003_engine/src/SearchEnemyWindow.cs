using engine.unity;

/// <summary>
/// The search for a rival to fight. Opened by the fight button of the map; once the search time
/// is over the race starts on a map of the data.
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

    private const float SearchTime = 1f;

    public override void OnShow()
    {
        base.OnShow();
        _instance = this;
        Invoke("OnEnemyFound", SearchTime);
    }

    private void OnEnemyFound()
    {
        Hide();
        FightScreen.Get.Show();
    }

    public override void OnHide()
    {
        _instance = null;
        base.OnHide();
    }
}
