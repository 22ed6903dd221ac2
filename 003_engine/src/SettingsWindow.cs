using engine.unity;

/// <summary>
/// The game's settings. Opened from the map and from the fight.
/// </summary>
[GameWindowParams(BaseGameWindowType.SettingsWindow)]
public class SettingsWindow : BaseGameWindow
{
    private static SettingsWindow _instance = null;
    public static SettingsWindow Get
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

        SettingsWindow wnd = BaseWindow.Load<SettingsWindow>("SettingsWindow");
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
